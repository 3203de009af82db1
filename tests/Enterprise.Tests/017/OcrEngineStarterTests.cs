/*
 * Starts the OCR plug-in once for the whole test class in OcrHostFixture and sends it requests
 * through the engine the host's service exposes. The fixture writes a configuration database and
 * DVBSOCR004.ini into a unique temp folder and sets PELDEREL_CONFIGDB. It then loads and connects
 * every plug-in of the DVBSOCR004 assembly and keeps the first engine; Dispose disconnects them
 * and restores the variable. Tests build requests with NewFile and Request, then check the return
 * code, the error or result text, and that no OcrProcess process remains. All tests share one
 * engine and its state, such as its idle timer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using PeldeRel.Ocr;
using PeldeRel.Ocr.Interface;
using TORDEREL.TOOLS.OCR.DVBSOCR004;
using Torderel.Framework.Environment;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.WorkItemModel;
using Xunit;

namespace Enterprise.Tests.P017
{
    /// <summary>
    /// The OCR host's part, done once for the class (the starter configures .NET Remoting once per
    /// process): a work item with the environment and the host's OCR service, the plug-in loaded and
    /// connected as the host does it, with a configuration database and DVBSOCR004.ini made here.
    /// </summary>
    public sealed class OcrHostFixture : IDisposable
    {
        /// <summary>
        /// This is read before the constructor overwrites the variable, so Dispose can restore it,
        /// including null.
        /// </summary>
        private readonly string _savedConfigDb = Environment.GetEnvironmentVariable("PELDEREL_CONFIGDB");

        public OcrHostFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "p017-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Folder, "LOG"));
            // The ini in K0000203's LOG folder puts .GIF on the ignore list and adds .XYZ, and the
            // tests rely on both entries.
            File.WriteAllText(Path.Combine(Folder, "LOG", "DVBSOCR004.ini"), "; test settings\nIGNOREFILEEXT=.GIF\nFILEEXT=.XYZ\n");
            File.WriteAllText(Path.Combine(Folder, "ConfigDB.xml"),
                "<ConfigDB><Component id=\"K0000203\" progPath=\"" + Folder + "\" logPath=\"" + Path.Combine(Folder, "LOG") + "\"/>" +
                "<Component id=\"K0000209\" progPath=\"" + Folder + "\"/></ConfigDB>");
            // This is set before the plug-ins are loaded and connected.
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", Path.Combine(Folder, "ConfigDB.xml"));

            Host = new WorkItem();
            Host.Services.Add<IEnvironmentManager>(new EnvironmentManager());
            Host.Services.Add<IOcrEngine>(new OcrEngineService());
            // Load returns the plug-ins it created; each one is connected here and disconnected in
            // Dispose.
            PlugIns = PlugInLoader.Load(Host, typeof(DVBSOCR004).Assembly);
            foreach (var plugIn in PlugIns)
            {
                plugIn.Connect();
            }
            // Only the first engine of the host's service is used by the tests.
            Engine = Host.Services.Get<IOcrEngine>(true).Engines[0];
        }

        public string Folder { get; }

        public WorkItem Host { get; }

        public IList<IPlugIn> PlugIns { get; }

        public IOcrEngineStarter Engine { get; }

        /// <summary>
        /// Writes a 40x20 TIFF when image is true, and a short text otherwise, whatever the name's
        /// extension. So logo.gif holds TIFF data and scan.xyz holds text.
        /// </summary>
        public string NewFile(string name, bool image)
        {
            var file = Path.Combine(Folder, name);
            if (image)
            {
                using (var bitmap = new Bitmap(40, 20))
                {
                    bitmap.Save(file, ImageFormat.Tiff);
                }
            }
            else
            {
                File.WriteAllText(file, "no image");
            }
            return file;
        }

        public static OCRInfos Request(string file)
        {
            // Every request starts from these field values; tests change a single field (OCR_Typ,
            // or the save-to-file pair) to trigger one check each.
            return new OCRInfos { OCR_FileName = file, OCR_Typ = 1, OCR_Speed = 0, OCR_Page = -1, OCR_OutFormat = 3, OCR_Language = 1, OCR_OCRPageInfos = new List<OcrPageInfos>() };
        }

        public void Dispose()
        {
            foreach (var plugIn in PlugIns)
            {
                plugIn.Disconnect();
            }
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", _savedConfigDb);
            Directory.Delete(Folder, true);
        }
    }

    public class OcrEngineStarterTests : IClassFixture<OcrHostFixture>
    {
        private readonly OcrHostFixture _host;

        public OcrEngineStarterTests(OcrHostFixture host)
        {
            _host = host;
        }

        [Fact]
        public void OcrRequestStartsTheWorkerAndEndsAtTheRefusedEngineLicence()
        {
            var request = OcrHostFixture.Request(_host.NewFile("scan.tif", true));

            // A real TIFF passes the checks, so the call reaches engine start. It is expected to
            // end with the engine-init exception code, with no worker process left afterwards.
            int rc = _host.Engine.DVBSOCR_DoOCR_CS(ref request);

            Assert.Equal(DVBSOCR004.cRC_Error_StartOCREngine_Engine_Init_Exc, rc);
            Assert.Equal("DoOCR-Error: Engine-Init hat Exception geworfen", _host.Engine.DVBSOCR_GetErrorText_CS(rc));
            Assert.Equal("Nuance OCR RecApi", _host.Engine.DVBSOCR_GetEngineName());
            Assert.Empty(Process.GetProcessesByName("OcrProcess"));
        }

        [Fact]
        public void InvalidRequestsAreRefusedWithTheirCheckCodeBeforeAnyWorkerStarts()
        {
            // Each case holds a request, its expected return code, and text expected inside
            // OCR_Result.
            var cases = new List<Tuple<OCRInfos, int, string>>();
            cases.Add(Tuple.Create(OcrHostFixture.Request(Path.Combine(_host.Folder, "missing.tif")), DVBSOCR004.cRC_Error_Check_Filename, "File nicht gefunden"));
            cases.Add(Tuple.Create(OcrHostFixture.Request(_host.NewFile("letter.txt", false)), DVBSOCR004.cRC_Error_Check_File_Ext, "File-Extension nicht unterstützt .TXT"));
            // logo.gif exists with image content, but .GIF is on the ini's ignore list, so it is
            // refused by extension.
            cases.Add(Tuple.Create(OcrHostFixture.Request(_host.NewFile("logo.gif", true)), DVBSOCR004.cRC_Error_Check_File_Ignore_Ext, "File-Extension wird ignoriert .GIF"));
            var wrongType = OcrHostFixture.Request(_host.NewFile("type.tif", true));
            // Only the type differs from an otherwise valid request, so the type check alone is
            // what refuses it.
            wrongType.OCR_Typ = 3;
            cases.Add(Tuple.Create(wrongType, DVBSOCR004.cRC_Error_Check_Typ, "Typ fehlt/falsch"));
            var noFileName = OcrHostFixture.Request(_host.NewFile("save.tif", true));
            // Saving to a file is requested with an empty file name.
            noFileName.OCR_SaveOCRToFile = 1;
            noFileName.OCR_SaveOCRFileName = "";
            cases.Add(Tuple.Create(noFileName, DVBSOCR004.cRC_Error_Check_SaveOCRFileName, "OCR-Filename nicht gefüllt"));

            foreach (var check in cases)
            {
                var request = check.Item1;
                int rc = _host.Engine.DVBSOCR_DoOCR_CS(ref request);
                Assert.Equal(check.Item2, rc);
                Assert.Contains(check.Item3, request.OCR_Result);
            }
            Assert.Empty(Process.GetProcessesByName("OcrProcess"));
            // An unknown code returns a not-found text rather than throwing.
            Assert.Equal("Fehlernummer nicht gefunden", _host.Engine.DVBSOCR_GetErrorText_CS(999));
        }

        [Fact]
        public void ExtensionFromTheIniFileIsAcceptedAndTheIdleTimerRunsAgainAfterARefusedRequest()
        {
            // scan.xyz holds plain text yet passes the checks because the ini lists .XYZ, so it
            // reaches engine init just as the TIFF does.
            var request = OcrHostFixture.Request(_host.NewFile("scan.xyz", false));
            Assert.Equal(DVBSOCR004.cRC_Error_StartOCREngine_Engine_Init_Exc, _host.Engine.DVBSOCR_DoOCR_CS(ref request));

            var refused = OcrHostFixture.Request(Path.Combine(_host.Folder, "missing.tif"));
            // A refused request (here a missing file) must leave the idle timer enabled; the timer
            // is DVBSOCR004's private timer field, read by reflection.
            _host.Engine.DVBSOCR_DoOCR_CS(ref refused);
            var timer = (System.Timers.Timer)typeof(DVBSOCR004).GetField("timer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_host.Engine);
            Assert.True(timer.Enabled);
        }
    }
}
