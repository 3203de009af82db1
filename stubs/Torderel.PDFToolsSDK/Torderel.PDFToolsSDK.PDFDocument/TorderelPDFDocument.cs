// Stand-in for Torderel.PDFToolsSDK (PDF printing): prints by handing the PDF file to the system's
// print spooler (CUPS "lp"), which fits the pages to the paper; the Windows DevMode is not used.
using System;
using System.Diagnostics;
using System.IO;

namespace Torderel.PDFToolsSDK.PDFDocument
{
    internal class TorderelPDFDocument : ITorderelPDFDocument
    {
        private string _fileName;

        public bool PrintAutoMatchPaper { get; set; }
        public bool PrintAutoPaperDirection { get; set; }

        public void Open(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException(fileName);
            _fileName = fileName;
        }

        public bool Print(IPDFPrint printSettings)
        {
            var startInfo = new ProcessStartInfo("lp")
            {
                UseShellExecute = false,
                Arguments = string.Format("-d \"{0}\" -t \"{1}\"{2} \"{3}\"", printSettings.PrinterName, printSettings.JobName,
                    PrintAutoMatchPaper ? " -o fit-to-page" : string.Empty, _fileName)
            };
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
                return process.ExitCode == 0;
            }
        }

        public void Dispose()
        {
            _fileName = null;
        }
    }
}
