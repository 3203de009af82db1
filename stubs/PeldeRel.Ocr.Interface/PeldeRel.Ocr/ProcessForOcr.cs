// Stand-in for the OCR worker's remote object (it lives in the worker process OcrProcess and is
// reached through .NET Remoting). The recognition engine is not rebuilt: Init is the engine's
// licence check and refuses every licence, so no engine is ever initialised here and StartOcr
// fails with the engine-init code.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;

namespace PeldeRel.Ocr
{
    public class ProcessForOcr : MarshalByRefObject
    {
        /// <summary>The engine's return code for a failed engine start.</summary>
        public const int EngineInitError = 100;

        /// <summary>Set by Quit; the worker process ends when it is set.</summary>
        public static readonly ManualResetEvent QuitRequested = new ManualResetEvent(false);

        public int Init(string licensePath, string enginePath, string settingsFile)
        {
            Console.Error.WriteLine("OCR engine: licence refused: " + licensePath);
            return EngineInitError;
        }

        public int GetNumberOfPages(string fileName)
        {
            using (var image = Image.FromFile(fileName))
                return image.GetFrameCount(FrameDimension.Page);
        }

        public int StartOcr(ref OCRInfos recOCR, bool loadSettings, bool export, string logPath)
        {
            recOCR.OCR_RC = EngineInitError;
            return recOCR.OCR_RC;
        }

        public void Quit()
        {
            QuitRequested.Set();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
