// Stand-in for Torderel.PDFToolsSDK (PDF printing): the settings of one print job.
using System;

namespace Torderel.PDFToolsSDK.PDFDocument
{
    public interface IPDFPrint
    {
        string JobName { get; set; }
        string PrinterName { get; set; }
        bool UseDevMode { get; set; }
        IntPtr DevMode { get; set; }
    }
}
