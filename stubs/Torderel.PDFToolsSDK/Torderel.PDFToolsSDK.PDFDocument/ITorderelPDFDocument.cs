// Stand-in for Torderel.PDFToolsSDK (PDF printing): an opened PDF file that can be printed.
using System;

namespace Torderel.PDFToolsSDK.PDFDocument
{
    public interface ITorderelPDFDocument : IDisposable
    {
        void Open(string fileName);
        bool PrintAutoMatchPaper { get; set; }
        bool PrintAutoPaperDirection { get; set; }
        bool Print(IPDFPrint printSettings);
    }
}
