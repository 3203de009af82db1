// Stand-in for Torderel.PDFToolsSDK (PDF printing): the settings of one print job.
using System;

namespace Torderel.PDFToolsSDK.PDFDocument
{
    internal class PDFPrint : IPDFPrint
    {
        public string JobName { get; set; }
        public string PrinterName { get; set; }
        public bool UseDevMode { get; set; }
        public IntPtr DevMode { get; set; }
    }
}
