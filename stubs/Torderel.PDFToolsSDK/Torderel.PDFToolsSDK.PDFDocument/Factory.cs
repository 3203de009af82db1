// Stand-in for Torderel.PDFToolsSDK (PDF printing): creates the SDK's objects by interface.
using System;

namespace Torderel.PDFToolsSDK.PDFDocument
{
    public static class Factory
    {
        public static T Get<T>()
        {
            if (typeof(T) == typeof(ITorderelPDFDocument))
                return (T)(object)new TorderelPDFDocument();
            if (typeof(T) == typeof(IPDFPrint))
                return (T)(object)new PDFPrint();
            throw new NotSupportedException(typeof(T).FullName);
        }
    }
}
