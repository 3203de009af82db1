/*
 * Connects the host's OCR service to a recognition engine that runs in a separate worker process
 * reached through .NET Remoting. Connect loads the remoting configuration and the INI options,
 * wires the timers and registers this object with the OCR service. Each DVBSOCR_DoOCR_CS call then
 * checks the request, starts the worker if needed, and runs the remote StartOcr asynchronously
 * with a time limit per page. The worker process, its client object and the call counter are
 * shared state; Quit clears all three. Quit runs on engine errors, timeouts, empty results, every
 * 1000 calls, after 30 s idle, and on Disconnect. Results are plain integer codes, which
 * DVBSOCR_GetErrorText_CS turns into German text.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels;
using System.Threading;
using System.Timers;
using PeldeRel.Ocr;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.Events.ConfigurationModel;
using Torderel.Framework.Events;
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.Environment;
using Torderel.Framework.ErrorHandling;
using Torderel.Framework.Utility;

namespace TORDEREL.TOOLS.OCR.DVBSOCR004
{
    /// <summary>
    /// Plug-in created by the host's object builder through the injection constructor. The host
    /// must call Connect before the first OCR request. Connect creates the idle timer and fetches
    /// the environment manager, and both the request path and engine start-up depend on them.
    /// </summary>
    public class DVBSOCR004 : IOcrEngineStarter, IPlugIn
    {
        #region Constants

        /// <summary>
        /// License file name. It is combined with the engine component's program path to form the
        /// license path handed to the worker's Init.
        /// </summary>
        private const string OEMLicenseFileName = "Nuance_OEM_19.lcx";

        const string SETTINGSFileName = "\\DVBSOCRSettings.sts";

        const string sIniFileName = "\\DVBSOCR004.ini";
        const string sDefaultOCRFileName = "\\DVBSOCR4_OCRImage.tif";
        const string sDefaultConvFilename = "\\DVBSOCR4_Converter.xml";
        const string sDefaultOCRErgFileName = "\\DVBSOCR4_OCRCharData.txt";
        /// <summary>
        /// Component identifier looked up through the environment manager. This component supplies
        /// the log folder used by Connect and the program folder used by RestartServer.
        /// </summary>
        const string sCompIDTorderelOCR = "K0000203";
        /// <summary>
        /// Component identifier of the engine component. Its program path holds the license file
        /// and is also passed to the worker's Init as the engine folder.
        /// </summary>
        const string sCompIDNuance = "K0000209";

        #region DVBSOCR

        /// <summary>
        /// Success code. Non-zero codes fall into bands: 11 to 39 from the request checks, 40 to 53
        /// for export errors and warnings, and 100 upward for engine failures. DVBSOCR_DoOCR_CS can
        /// also return -1 on a timeout, a page count of zero or less, or a result without page
        /// information.
        /// </summary>
        public const int cRC_OK = 0;

        // Parameter-Def-OCR_PageInfo
        public const int cAllPages = -1;
        /// <summary>
        /// Value that switches on the 0/1 save options checked in checkOCRInfos. It is also the
        /// index of "True" in the flag table used by LogOCRRec.
        /// </summary>
        public const int cTrue = 1;
        /// <summary>
        /// OCR_Typ must lie between cTyp_Text and cTyp_Barcode. These values also index the type
        /// names that LogOCRRec writes.
        /// </summary>
        public const int cTyp_Text = 1;
        public const int cTyp_Barcode = 2;

        // Parameter-Def
        public const int cOutFormat_CSV = 1;
        /// <summary>
        /// cOutFormat_CSV through cOutFormat_Characters bound the accepted OCR_OutFormat range, 1
        /// to 4. The same numbers index the format names in LogOCRRec.
        /// </summary>
        public const int cOutFormat_XML = 2;
        public const int cOutFormat_Freetext = 3;
        public const int cOutFormat_Characters = 4;

        public struct WordCoordinates
        {
            public int px1;
            public int py1;
            public int px2;
            public int py2;
        }

        /// <summary>
        /// Matches the worker's StartOcr. Calling it through BeginInvoke runs recognition on a pool
        /// thread, so the caller can wait with a timeout. EndInvoke then copies the updated ref
        /// record back.
        /// </summary>
        public delegate int AsyncStartOCRDelegate(ref OCRInfos recOCR, bool loadSettings, bool export, string logPath);
        #region FALSCH Return-Werte
        /// <summary>
        /// General failure code. The check codes below come from checkOCRInfos, and the first field
        /// that fails decides which code is returned.
        /// </summary>
        public const int cRC_Error_DoOCR_Allg = 1;

        // Check-Errors
        public const int cRC_Error_Check_Filename = 11;
        public const int cRC_Error_Check_File_Ext = 12;
        public const int cRC_Error_Check_File_Ignore_Ext = 13;

        public const int cRC_Error_Check_Typ = 14;
        public const int cRC_Error_Check_Speed = 15;
        public const int cRC_Error_Check_Page = 16;
        public const int cRC_Error_Check_OutFormat = 17;
        public const int cRC_Error_Check_Language = 18;
        public const int cRC_Error_Check_SaveOCRToMemory = 19;
        public const int cRC_Error_Check_SaveOCRToFile = 20;
        public const int cRC_Error_Check_SaveOCRFileName = 21;
        public const int cRC_Error_Check_SaveOCRImage = 22;
        public const int cRC_Error_Check_SaveOCRImageFileName = 23;
        public const int cRC_Error_Check_SaveConverter = 24;
        public const int cRC_Error_Check_SaveConverterType = 25;
        public const int cRC_Error_Check_SaveConverterFileName = 26;
        public const int cRC_Error_Check_SaveBMPFile = 27;
        public const int cRC_Error_Check_SaveBMPFileName = 28;
        /// <summary>
        /// Returned when checkOCRInfos throws while checking, rather than finding a field out of
        /// range.
        /// </summary>
        public const int cRC_Error_Check_Allg = 39;

        // Ausgabe-Errors
        public const int cRC_Error_SaveFreeTextDataNuance_Allg = 40;
        public const int cRC_Error_SaveCSVDataNuance_Allg = 41;

        // Engine-OCR-Errors
        public const int cRC_Error_StartOCREngine_Engine_Init = 100;
        /// <summary>
        /// Engine codes start at 100. DVBSOCR_DoOCR_CS treats any result of 100 or more as fatal
        /// and quits the worker, so the next request starts a fresh one.
        /// </summary>
        public const int cRC_Error_StartOCREngine_Engine_Init_Exc = 101;
        public const int cRC_Error_StartOCREngine_Documents_Add = 102;
        public const int cRC_Error_StartOCREngine_CheckOCRInfos = 103;
        public const int cRC_Error_StartOCREngine_LoadImage = 104;
        public const int cRC_Error_StartOCREngine_ImageFileAdd = 105;
        /// <summary>
        /// DVBSOCR_DoOCR_CS returns this code if an exception escapes while its opening log lines
        /// are written.
        /// </summary>
        public const int cRC_Error_StartLogging = 106;
        public const int cRC_Error_StartOCREngine_LoadSettings = 107;

        public const int cRC_Error_StartOCREngine_Language_Dis = 110;
        public const int cRC_Error_StartOCREngine_Language_En = 111;
        public const int cRC_Error_StartOCREngine_Language_Plus = 112;
        public const int cRC_Error_StartOCREngine_RMTradeOff = 113;
        public const int cRC_Error_StartOCREngine_KeepOCR = 114;

        public const int cRC_Error_StartOCREngine_SetPages = 120;

        public const int cRC_Error_StartOCREngine_LoopPages = 125;

        public const int cRC_Error_StartOCREngine_GetFormat = 130;
        public const int cRC_Error_StartOCREngine_getOrientation = 131;
        public const int cRC_Error_StartOCREngine_GetDPI = 132;
        public const int cRC_Error_StartOCREngine_SetBarcode = 133;
        public const int cRC_Error_StartOCREngine_SetUserZone = 134;
        public const int cRC_Error_StartOCREngine_SetMORFax = 135;

        public const int cRC_Error_StartOCREngine_SaveBMP = 140;

        public const int cRC_Error_StartOCREngine_ImagePreprocess = 150;

        public const int cRC_Error_StartOCREngine_Recognize = 155;

        public const int cRC_Error_StartOCREngine_GetCharacters = 156;

        public const int cRC_Error_StartOCREngine_OCR_DPI = 157;

        public const int cRC_Error_StartOCREngine_SaveStatistics = 158;

        public const int cRC_Error_StartOCREngine_LogOCRRec = 159;

        public const int cRC_Error_StartOCREngine_SaveOCRImageCheck = 160;
        public const int cRC_Error_StartOCREngine_SaveOCRImage = 161;

        public const int cRC_Error_StartOCREngine_SaveConverterCheck = 162;
        public const int cRC_Error_StartOCREngine_SaveConverter = 163;

        public const int cRC_Error_StartOCREngine_Export = 170;
        public const int cRC_Error_StartOCREngine_ExportCSV = 171;
        public const int cRC_Error_StartOCREngine_ExportFreetext = 172;
        public const int cRC_Error_StartOCREngine_FillCharacters = 173;
        public const int cRC_Error_StartOCREngine_RC_Check = 180;
        public const int cRC_Error_StartOCREngine_EndLoop = 181;
        public const int cRC_Error_StartOCREngine_Doc_Close = 182;

        public const int cRC_Error_StartOCREngine_Doc_Nothing = 183;           // -> DOCUMENT object not available
        public const int cRC_Error_StartOCREngine_Engine_Nothing = 184;        // -> ENGINE object not available
        public const int cRC_Error_StartOCREngine_Characters_Nothing = 185;    // -> CHARACTERS object not <defined>
        public const int cRC_Error_StartOCREngine_Image_Nothing = 186;         // Image-Add file not available

        public const int cRC_Error_GetPositionFromOriginal_Allg = 187;

        // Warnings
        public const int cRC_Warn_SaveOCRImage = 50;
        /// <summary>
        /// Warnings lie below 100, so a run that ends with one of them keeps the current worker
        /// alive for later requests.
        /// </summary>
        public const int cRC_Warn_SaveConverter = 51;
        public const int cRC_Warn_SaveBMPImage = 52;

        public const int cRC_Warn_SaveStatistics = 53;

        #endregion

        #endregion

        #endregion

        #region Variables
              
        /// <summary>
        /// Log folder of the plug-in component, set in Connect. It is passed to every StartOcr
        /// call.
        /// </summary>
        public string sLogPath;
        /// <summary>
        /// INI options EXPORT, DEBUG and LOADSETTINGS. Export and load-settings are forwarded to
        /// every StartOcr call, while debug is only logged. A missing INI resets all three to
        /// false.
        /// </summary>
        public bool gExport = false;
        public bool gDebug = false;
        public bool gLoadSettings = false;
        /// <summary>
        /// Extra extensions from the FILEEXT key. GetValue uppercases them, and Connect appends
        /// them to sExtensions.
        /// </summary>
        public string gFileExt;
        /// <summary>
        /// Extensions from the IGNOREFILEEXT key. A request whose extension occurs anywhere in this
        /// string is refused with cRC_Error_Check_File_Ignore_Ext. Connect sets it to empty before
        /// reading the INI, so the substring test never runs on null.
        /// </summary>
        public string gIgnoreFileExt;
        /// <summary>
        /// Dot-prefixed, uppercase extensions joined without separators. checkOCRInfos accepts a
        /// file when its uppercased extension occurs as a substring; for example, scan.tif gives
        /// ".TIF", which is found.
        /// </summary>
        private string sExtensions = ".JPG.JPEG.PDF.TIF.TIFF.BMP.DCX.GIF.JB2.JP2.MAX.PCX.PNG";
        /// <summary>
        /// Tag written to the log at the start of every OCR request.
        /// </summary>
        static string sVersion = "20071009_Optimize";
        /// <summary>
        /// Receives the settings path from doOCR_Engine_Init, which always leaves it empty. That
        /// empty value is passed to Init.
        /// </summary>
        private string sSettingsFile;
        /// <summary>
        /// Handle of the started worker process. Null, or a process that has exited, tells
        /// DVBSOCR_DoOCR_CS to start a new one. Quit, the quit-timer handler and a failed start-up
        /// kill it.
        /// </summary>
        private Process proc = null;

        /// <summary>
        /// Watchdog for Quit. It runs only while the remote Quit call is in progress. If that call
        /// has not returned within 30 s, processQuitTimer_Elapsed kills the worker.
        /// </summary>
        private System.Timers.Timer processQuitTimer = new System.Timers.Timer(30000);
        /// <summary>
        /// Number of requests after which the worker is recycled. counter counts requests since the
        /// last Quit, and Quit sets it back to 0.
        /// </summary>
        const int MaxCounter = 1000;
        int counter = 0;

        /// <summary>
        /// Bound again to the new client object's StartOcr on every successful start-up.
        /// </summary>
        private AsyncStartOCRDelegate AsyncStartOCR;

        /// <summary>
        /// Client object for calls into the worker: GetNumberOfPages, Init, StartOcr and Quit. Quit
        /// and a failed start-up set it to null.
        /// </summary>
        private ProcessForOcr ocrProcess;
        /// <summary>
        /// Idle timer. It is switched off while a request runs and switched on again after the
        /// request. After 30 s without a new request, KillProcess shuts the worker down.
        /// </summary>
        private System.Timers.Timer timer;

        /// <summary>
        /// Fetched in Connect. It resolves component paths for the log folder, the license and the
        /// restart helper.
        /// </summary>
        private IEnvironmentManager environmentManager;

        private WorkItem workItem;
        /// <summary>
        /// Pipe configuration, read only through the PipeSetup property, which creates a default
        /// instance on first use.
        /// </summary>
        private PipeSetup setup;
        /// <summary>
        /// Cached by the TokenReplacer property on first use.
        /// </summary>
        private ITokenReplacer tokenReplacer;

        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the work item, which Connect and TokenReplacer use later. Everything else is
        /// set up in Connect. An exception is written to the console and rethrown.
        /// </summary>
        [InjectionConstructor]
        public DVBSOCR004([ServiceDependency] WorkItem workItem)
        {
            try
            {
                this.workItem = workItem;
            }

            catch (Exception e)
            {
                Console.WriteLine(Convert.ToString(e.Message));
                throw e;
            }
        }

        #endregion
        #region processQuitTimer

        /// <summary>
        /// Runs on a timer thread when the remote Quit call exceeds 30 s. It drops the client
        /// object and kills the worker only if the process is still running. If the process has
        /// already exited, proc is left as it is.
        /// </summary>
        void processQuitTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "", "Quit", "TimerElapsed Anfang");
            if (proc != null)
            {
                if (!(proc.HasExited))
                {
                    if (!(ocrProcess == null))
                    {
                        ocrProcess = null;
                    }

                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "", "Quit", "Process Kill");
                    proc.Kill();
                    proc = null;
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "", "Quit", "TimerElapsed Ende");
                }
            }
        }

        #endregion

        #region DVBSOCR-Members

        /// <summary>
        /// Main-Routine
        /// </summary>
        /// <param name="recOCR"></param>
        /// <returns></returns>
        public int DVBSOCR_DoOCR_CS(ref OCRInfos recOCR)
        {
            // Stop the idle timer first, so KillProcess cannot shut down the worker while this
            // request is using it.
            timer.Enabled = false;

            // tRetVal holds the code of the current stage. It is overwritten before each stage, so
            // the catch returns the code of the stage that threw.
            int tRetVal = 0;

            // Return-Werte
            int iRC;

            try
            {
                tRetVal = cRC_Error_StartLogging;

                // A blank entry separates requests in the log, followed by the version tag and the
                // INI options.
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, " ", " ", " ");
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.001.0", "Constructor", "Start Start Start" + sVersion);

                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.001.1", "Constructor", "Ini-Parm Debug " + gDebug.ToString());
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.001.2", "Constructor", "Ini-Parm Export " + gExport.ToString());
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.001.3", "Constructor", "Ini-Parm FileExt " + gFileExt + " = " + sExtensions);
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.001.4", "Constructor", "Ini-Parm IgnoreFileExt " + gIgnoreFileExt);
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.001.5", "Constructor", "Ini-Parm LoadSettings " + gLoadSettings.ToString());

                //
                // INIT-ENGINE
                //
                tRetVal = cRC_Error_StartOCREngine_Engine_Init;

                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.002.0", "DoOCR", "Start");

                // Clear the result fields so a rejected request carries no results from the
                // caller's earlier use of the record.
                recOCR.OCR_RC = 0;
                recOCR.OCR_Result = "";

                // ------------------------------------------------------
                // Parameter-Log
                LogOCRRec(recOCR, true, false, false, default(OcrPageInfos));


                // ------------------------------------------------------
                // Check-Member mit ungültigen Parametern
                // ------------------------------------------------------
                string tsErrorText;
                // The first failing check returns its code, and its German text goes into
                // OCR_Result so the caller sees the reason. No worker is started for an invalid
                // request.
                tRetVal = cRC_Error_StartOCREngine_CheckOCRInfos;
                if ((iRC = checkOCRInfos(recOCR, out tsErrorText)) != 0)
                {
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.002.01", "DoOCR", "Abbruch wegen falscher Parm " + iRC.ToString(CultureInfo.InvariantCulture));
                    recOCR.OCR_Result = tsErrorText;
                    timer.Enabled = true;
                    return iRC;
                }

                // The worker is started only when needed. After Quit or a crash, proc is null or
                // has exited and a new process is launched; otherwise the running worker is
                // reused.
                if (proc == null || proc.HasExited)
                {
                    // ------------------------------------------------------
                    // OcrServer starten
                    // ------------------------------------------------------

                    iRC = doOCR_Engine_Init(out sSettingsFile);
                }
                else
                {
                    // ------------------------------------------------------
                    // OcrServer läuft schon
                    // ------------------------------------------------------

                    iRC = 0;
                }

                // A failed start-up has already killed the process. It returns
                // cRC_Error_StartOCREngine_Engine_Init_Exc, 101.
                if (iRC != 0)
                {
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.002.01", "DoOCR", "Initialisierung fehlgeschlagen: " + iRC.ToString(CultureInfo.InvariantCulture));
                    timer.Enabled = true;
                    return iRC;
                }

                // The page count sets the time limit below. A count of zero or less skips
                // recognition and gives -1.
                int numPages = ocrProcess.GetNumberOfPages(recOCR.OCR_FileName);
                if (numPages > 0)
                {
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.002.02", "DoOCR", "Speicherverbrauch: " + Process.GetCurrentProcess().WorkingSet64);
                    // StartOcr runs on a pool thread. recOCR is not updated until EndInvoke is
                    // called.
                    IAsyncResult _async = AsyncStartOCR.BeginInvoke(ref recOCR, gLoadSettings, gExport, sLogPath, null, null);
                    // Waits 180000 ms, 3 minutes, per page. A 4-page file gets 720000 ms, 12
                    // minutes, before it counts as a timeout.
                    if (_async.AsyncWaitHandle.WaitOne(180000 * numPages, false))
                    {
                        // EndInvoke copies the worker's results back into recOCR. Any exception
                        // thrown by StartOcr is rethrown here and reaches the catch below.
                        AsyncStartOCR.EndInvoke(ref recOCR, _async);
                        // A return code of 0 with no page information counts as a failure. The
                        // worker is recycled and -1 is returned.
                        if (recOCR.OCR_RC == 0 && recOCR.OCR_OCRPageInfos.Count == 0)
                        {
                            WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "", "Fehler bei OCR-Erkennung", "Keine Seiteninformationen.");
                            Quit();
                            iRC = -1;
                        }
                        else
                        {
                            iRC = recOCR.OCR_RC;
                        }
                        WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.002.03", "DoOCR", "RC: " + iRC.ToString(CultureInfo.InvariantCulture));

                        // Codes of 100 or more are engine failures, so the worker is quit and the
                        // next request starts a fresh one. Check codes and warnings below 100 keep
                        // it running.
                        if (iRC >= cRC_Error_StartOCREngine_Engine_Init)
                        {
                            Quit();
                        }
                        // Writes one progress mark to the console for each request that finished
                        // in time.
                        Console.Write("o");
                    }
                    else
                    {
                        // Timeout: the worker may still be busy, so Quit kills it and -1 is
                        // returned. recOCR keeps the values it had before recognition because
                        // EndInvoke never ran.
                        Quit();
                        iRC = -1;
                        WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.002.03", "DoOCR", "RC: -1");
                    }
                }
                else
                    iRC = -1;
                // Counts requests since the last Quit. If Quit ran during this request, the count
                // starts again at 1.
                counter++;
                if (counter >= MaxCounter)
                    Quit(); // sonst wird das Objekt bei anhaltender Belastung nicht mehr zerstört. Performance schlecht
                // Turn the idle timer back on; 30 s without another request triggers KillProcess.
                timer.Enabled = true;
                return iRC;
            }

            catch (Exception e)
            {
                //
                // Exception-Handling
                //

                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.002.99", "DoOCR", "Exception Error: " + e.Message);
                // Return the code of the stage that threw, not the exception.
                timer.Enabled = true;
                return tRetVal;
            }
        }

        /// <summary>
        /// Server neu starten
        /// </summary>
        private void RestartServer()
        {
            // Launches the helper executable from the plug-in component's program folder and does
            // not wait for it. Failures are only logged.
            try
            {
                IComponent component = environmentManager.GetComponent(sCompIDTorderelOCR);
                string programPath = component.ProgPath;
                string prog = Path.Combine(programPath, "RestarrtServer.exe");
                Process prog1 = new Process();
                prog1.StartInfo.FileName = prog;
                prog1.Start();

            }
            catch (Exception e)
            {
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "", "RestartServer", "Exception Error: " + e.Message);
            }

        }


        /// <summary>
        /// Starts the worker process and initialises the engine in it. Returns cRC_OK on success.
        /// If Init reports an error or any step throws, it kills the process and returns
        /// cRC_Error_StartOCREngine_Engine_Init_Exc. On success, AsyncStartOCR is bound to the new
        /// client object, which DVBSOCR_DoOCR_CS uses right after.
        /// </summary>
        private int doOCR_Engine_Init(out string sSettingsFile)
        {
            string LicensePath; int retval = cRC_Error_StartOCREngine_Engine_Init;
            sSettingsFile = "";
            Process[] processes;
            // The counts of existing worker and engine processes are only logged; they do not
            // change how start-up proceeds.
            processes = Process.GetProcessesByName("OcrProcess");
            WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.014.01", "DoOCR_Engine_Init", "Es sind " + processes.Length + " OcrProcess vorhanden.");
            processes = Process.GetProcessesByName("xocr32b");
            WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.014.01", "DoOCR_Engine_Init", "Es sind " + processes.Length + " XOcr32b vorhanden.");


            try
            {
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.014.01", "DoOCR_Engine_Init", "Start");

                var tComponent = environmentManager.GetComponent(sCompIDNuance);

                // License path is the engine component's program path plus the license file name.
                LicensePath = Path.Combine(tComponent.ProgPath, OEMLicenseFileName);
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.014.02", "DoOCR_Engine_Init Lic-Path ", LicensePath);

                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.014.03", "DoOCR_Engine_Init", "PID Caller: ");
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.014.04", "DoOCR_Engine_Init", Process.GetCurrentProcess().Id.ToString(CultureInfo.InvariantCulture));


                // Start des Prozessen OcrProcess.exe
                proc = new System.Diagnostics.Process();
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.014.05", "DoOCR_Engine_Init", "Start OcrProzess");
                // The worker executable is expected in the same folder as this assembly.
                proc.StartInfo.FileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"OcrProcess");

                if (!string.IsNullOrEmpty(PipeSetup.ServerConfig))
                {
                    // ServerConfig, after token replacement, is passed as one argument in quotes,
                    // so a path with spaces stays one argument.
                    proc.StartInfo.Arguments = string.Format("\"{0}\"", TokenReplacer.ReplaceTokens(PipeSetup.ServerConfig, null));
                }


                // Up to 10 attempts. Each attempt starts the process, waits 1 s, and ends the loop
                // as soon as any process named OcrProcess exists; otherwise it waits another 10 s.
                // The test matches by name only, so any running process with that name ends the
                // loop.
                int m4 = 0;
                while (m4 < 10)
                {
                    proc.Start();
                    Thread.Sleep(1000);
                    
                    m4++;

                    if (Process.GetProcessesByName("OcrProcess").Length != 0)
                        break;
                    Thread.Sleep(10000);
                    
                    
                }

                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.014.06", "DoOCR_Engine_Init", "Instanziierung OcrProzess");

                // Client object for the worker. Its first remote call can fail with a
                // RemotingException while the worker is still starting, so Init is retried below.
                ocrProcess = new ProcessForOcr();
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.014.07", "DoOCR_Engine_Init", "Initialisierung OcrProzess");


                // The retry bound reuses the value 100, so Init is tried at most 100 times, 10 s
                // apart. The loop ends at the first call that returns; when none returns, retval
                // keeps its error value. Any exception other than RemotingException leaves through
                // the outer catch.
                int retryCnt = cRC_Error_StartOCREngine_Engine_Init;
                int i = 0;
                while (i < retryCnt)
                {
                    try
                    {
                        i++;
                        retval = ocrProcess.Init(LicensePath, tComponent.ProgPath, sSettingsFile);
                        break;
                    }
                    catch (RemotingException e)
                    {
                        WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.014.07", "Exception bei Initialisierung", e.Message);
                        Thread.Sleep(10000);
                    }
                }
                // A non-zero Init result drops the client object and kills the worker, so the next
                // request starts from a new process.
                if (retval != cRC_OK)
                {
                    if (!(ocrProcess == null))
                    {
                        ocrProcess = null;
                    }
                    proc.Kill();
                    return cRC_Error_StartOCREngine_Engine_Init_Exc;
                }

                // Bind the async delegate to this worker's StartOcr; DVBSOCR_DoOCR_CS calls it
                // through BeginInvoke.
                AsyncStartOCR = new AsyncStartOCRDelegate(ocrProcess.StartOcr);

                return retval;

            }
            catch (Exception e)
            {
                // Same clean-up as a failed Init, then the log entry and the generic start-up
                // error code.
                if (!(ocrProcess == null))
                {
                    ocrProcess = null;
                }
                proc.Kill();

                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.014.99", "DoOCREngine_Init Exception ", e.Message);

                return cRC_Error_StartOCREngine_Engine_Init_Exc;

            }
        }

        /// <summary>
        /// Beendet den OCR-Prozess
        /// </summary>
        public void Quit()
        {

            // The order of steps matters. The watchdog starts before the remote Quit, so a call
            // that hangs is cut off after 30 s, and it stops once the call returns. The process is
            // then killed and all shared state is cleared, so the next request starts a new
            // worker.
            try
            {
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.015.01", "Quit", "Start");
                // Reset the request counter so the next worker gets a full 1000 requests.
                counter = 0;

                processQuitTimer.Start();

                if (ocrProcess != null)
                {
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.015.02", "Quit", "OcrProzess wird beendet");
                    ocrProcess.Quit();
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "", "Quit", "nach OcrProcess.Quit");
                }
                ocrProcess = null;

                processQuitTimer.Stop();

                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "", "Quit", "nach Timer.Stop");

                if (!(proc == null))
                {
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.015.03", "Quit", "Der Prozess wird zerstört");
                    proc.Kill();
                }
                proc = null;
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "", "Quit", "Quit komplett durchlaufen");
            }
            catch (Exception e)
            {
                // On any exception, the process is killed if it is still running and the handle is
                // dropped, so the next request starts a new worker.
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.015.99", "Quit", "Der Prozess wird zerstört");

                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.015.99", "Quit", "Der Prozess wird zerstört");
                if (proc != null && !proc.HasExited)
                    proc.Kill();
                proc = null;
            }
        }

        /// <summary>
        /// Removes the remoting channel registered under the name "ipc", if there is one. With no
        /// such channel it only writes the log entry.
        /// </summary>
        private static void DeregisterIpcChannel()
        {
            WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "", "Channel deregistrieren", "");
            IChannel channel = ChannelServices.GetChannel("ipc");
            if (channel != null)
                ChannelServices.UnregisterChannel(channel);
        }

        /// <summary>
        /// Elapsed handler of the idle timer. It stops the timer so it fires only once, then quits
        /// the worker. DVBSOCR_DoOCR_CS turns the timer on again after its next request.
        /// </summary>
        private void KillProcess(Object source, ElapsedEventArgs e)
        {
            timer.Stop();
            Quit();
        }

        /// <summary>
        /// Überprüfung der InfoFelder
        /// </summary>
        /// <param name="tRec"></param>
        /// <param name="sErrorText"></param>
        /// <returns></returns>
        int checkOCRInfos(OCRInfos tRec, out string sErrorText)
        {
            // Checks run in a fixed order, and the first failure returns its code with sErrorText
            // set to the German reason. A return of 0 with empty text means the record passed. For
            // example, a missing file returns 11 before any other field is looked at.
            int tRetVal = 0;
            sErrorText = "";

            try
            {
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.1", "checkOCRInfos", "Start ");

                if (!File.Exists(tRec.OCR_FileName))
                {
                    tRetVal = cRC_Error_Check_Filename;
                    sErrorText = "File nicht gefunden " + tRec.OCR_FileName;
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.2", "checkOCRInfos", tRetVal.ToString(CultureInfo.InvariantCulture) + @" " + sErrorText);
                    return tRetVal;
                }

                FileInfo fx = new FileInfo(tRec.OCR_FileName);
                // The extension is uppercased with the invariant culture, so scan.pdf gives
                // ".PDF", which matches sExtensions regardless of the machine's culture.
                string fe = fx.Extension.ToUpper(CultureInfo.InvariantCulture);
                if (sExtensions.IndexOf(fe) == -1)
                {
                    tRetVal = cRC_Error_Check_File_Ext;
                    sErrorText = "File-Extension nicht unterstützt " + fe;
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.3", "checkOCRInfos", tRetVal.ToString(CultureInfo.InvariantCulture) + @" " + sErrorText);
                    return tRetVal;
                }
                // Even a supported extension is refused when it appears in the IGNOREFILEEXT list.
                // For example, IGNOREFILEEXT=.GIF rejects logo.gif with code 13.
                if (gIgnoreFileExt.IndexOf(fe) >= 0)
                {
                    tRetVal = cRC_Error_Check_File_Ignore_Ext;
                    sErrorText = "File-Extension wird ignoriert " + fe;
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.4", "checkOCRInfos", tRetVal.ToString(CultureInfo.InvariantCulture) + @" " + sErrorText);
                    return tRetVal;
                }

                if (tRec.OCR_Typ < cTyp_Text || tRec.OCR_Typ > cTyp_Barcode)
                {
                    tRetVal = cRC_Error_Check_Typ;
                    sErrorText = "Typ fehlt/falsch (ungleich 1/2) " + tRec.OCR_Typ.ToString(CultureInfo.InvariantCulture);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.5", "checkOCRInfos", tRetVal.ToString(CultureInfo.InvariantCulture) + @" " + sErrorText);
                    return tRetVal;
                }

                // Speed must be 0, 1 or 2; these values also index the speed names in LogOCRRec.
                if (tRec.OCR_Speed < 0 || tRec.OCR_Speed > 2)
                {
                    tRetVal = cRC_Error_Check_Speed;
                    sErrorText = "Speed Wert falsch (ungleich 0/1/2) " + tRec.OCR_Speed.ToString(CultureInfo.InvariantCulture);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.6", "checkOCRInfos", tRetVal.ToString(CultureInfo.InvariantCulture) + @" " + sErrorText);
                    return tRetVal;
                }
                // -1 means all pages; 0 and above select a single page.
                if (tRec.OCR_Page < cAllPages)
                {
                    tRetVal = cRC_Error_Check_Page;
                    sErrorText = "Seitenzahl falsch (< -1) " + tRec.OCR_Page.ToString(CultureInfo.InvariantCulture);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.7", "checkOCRInfos", tRetVal.ToString(CultureInfo.InvariantCulture) + @" " + sErrorText);
                    return tRetVal;
                }
                if (tRec.OCR_OutFormat < cOutFormat_CSV || tRec.OCR_OutFormat > cOutFormat_Characters)
                {
                    tRetVal = cRC_Error_Check_OutFormat;
                    sErrorText = "Ausgabeformat falsch (ungleich 1/2/3) " + tRec.OCR_OutFormat.ToString(CultureInfo.InvariantCulture);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.8", "checkOCRInfos", tRetVal.ToString(CultureInfo.InvariantCulture) + @" " + sErrorText);
                    return tRetVal;
                }
                // Language must be 0 or 1, the two entries in LogOCRRec's language table.
                if (tRec.OCR_Language < 0 || tRec.OCR_Language > 1)
                {
                    tRetVal = cRC_Error_Check_Language;
                    sErrorText = "Sprache falsch (ungleich 0/1) " + tRec.OCR_Language.ToString(CultureInfo.InvariantCulture);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.9", "checkOCRInfos", tRetVal.ToString(CultureInfo.InvariantCulture) + @" " + sErrorText);
                    return tRetVal;
                }

                // Each save option must be 0 or 1. When it is 1, the matching file name must be
                // filled in, which the checks after each flag test.
                if (tRec.OCR_SaveOCRToMemory < 0 || tRec.OCR_SaveOCRToMemory > cTrue)
                {
                    tRetVal = cRC_Error_Check_SaveOCRToMemory;
                    sErrorText = "SaveToMemory falsch (ungleich 0/1) " + tRec.OCR_SaveOCRToMemory.ToString(CultureInfo.InvariantCulture);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.10", "checkOCRInfos", tRetVal.ToString(CultureInfo.InvariantCulture) + @" " + sErrorText);
                    return tRetVal;
                }

                if (tRec.OCR_SaveOCRToFile < 0 || tRec.OCR_SaveOCRToFile > cTrue)
                {
                    tRetVal = cRC_Error_Check_SaveOCRToFile;
                    sErrorText = "SaveToFile falsch (ungleich 0/1) " + tRec.OCR_SaveOCRToFile.ToString(CultureInfo.InvariantCulture);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.11", "checkOCRInfos", tRetVal.ToString(CultureInfo.InvariantCulture) + @" " + sErrorText);
                    return tRetVal;
                }

                if (tRec.OCR_SaveOCRToFile == cTrue && tRec.OCR_SaveOCRFileName == "")
                {
                    tRetVal = cRC_Error_Check_SaveOCRFileName;
                    sErrorText = "OCR-Filename nicht gefüllt ";
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.12", "checkOCRInfos", tRetVal.ToString(CultureInfo.InvariantCulture) + @" " + sErrorText);
                    return tRetVal;
                }

                if (tRec.OCR_SaveOCRImage < 0 || tRec.OCR_SaveOCRImage > cTrue)
                {
                    tRetVal = cRC_Error_Check_SaveOCRImage;
                    sErrorText = "SaveOCRImage falsch (ungleich 0/1) " + tRec.OCR_SaveOCRImage.ToString(CultureInfo.InvariantCulture);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.13", "checkOCRInfos", tRetVal.ToString(CultureInfo.InvariantCulture) + @" " + sErrorText);
                    return tRetVal;
                }

                if (tRec.OCR_SaveOCRImage == cTrue && tRec.OCR_SaveOCRImageFileName == "")
                {
                    tRetVal = cRC_Error_Check_SaveOCRImageFileName;
                    sErrorText = "SaveOCRImage-Filename nicht gefüllt ";
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.14", "checkOCRInfos", tRetVal.ToString(CultureInfo.InvariantCulture) + @" " + sErrorText);
                    return tRetVal;
                }

                if (tRec.OCR_SaveConverter < 0 || tRec.OCR_SaveConverter > cTrue)
                {
                    tRetVal = cRC_Error_Check_SaveConverter;
                    sErrorText = "SaveConverter falsch (ungleich 0/1) " + tRec.OCR_SaveConverter.ToString(CultureInfo.InvariantCulture);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.15", "checkOCRInfos", tRetVal.ToString(CultureInfo.InvariantCulture) + @" " + sErrorText);
                    return tRetVal;
                }

                // When the converter is saved, type 1 is the only accepted type.
                if (tRec.OCR_SaveConverter == cTrue && tRec.OCR_SaveConverterType != 1)
                {
                    tRetVal = cRC_Error_Check_SaveConverterType;
                    sErrorText = "SaveConverterType falsch (ungleich 1) " + tRec.OCR_SaveConverterType.ToString(CultureInfo.InvariantCulture);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.16", "checkOCRInfos", tRetVal.ToString(CultureInfo.InvariantCulture) + @" " + sErrorText);
                    return tRetVal;
                }

                if (tRec.OCR_SaveConverter == cTrue && tRec.OCR_SaveConverterFileName == "")
                {
                    tRetVal = cRC_Error_Check_SaveConverterFileName;
                    sErrorText = "SaveConverter-Filename nicht gefüllt ";
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.17", "checkOCRInfos", tRetVal.ToString(CultureInfo.InvariantCulture) + @" " + sErrorText);
                    return tRetVal;
                }

                if (tRec.OCR_SaveBMPFile < 0 || tRec.OCR_SaveBMPFile > cTrue)
                {
                    tRetVal = cRC_Error_Check_SaveBMPFile;
                    sErrorText = "SaveBMPFile falsch (ungleich 0/1) " + tRec.OCR_SaveBMPFile.ToString(CultureInfo.InvariantCulture);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.18", "checkOCRInfos", tRetVal.ToString(CultureInfo.InvariantCulture) + @" " + sErrorText);
                    return tRetVal;
                }

                if (tRec.OCR_SaveBMPFile == cTrue && tRec.OCR_SaveBMPFileName == "")
                {
                    tRetVal = cRC_Error_Check_SaveBMPFileName;
                    sErrorText = "SaveBMP-Filename nicht gefüllt ";
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.19", "checkOCRInfos", tRetVal.ToString(CultureInfo.InvariantCulture) + @" " + sErrorText);
                    return tRetVal;
                }
            }
            catch (Exception e)
            {
                // Any exception during the checks gives cRC_Error_Check_Allg, and the details go
                // only to the log.
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.99", "checkOCRInfos", "Exception " + e.ToString());
                return cRC_Error_Check_Allg;
            }

            WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.003.20", "checkOCRInfos", "alles korrekt");

            return tRetVal;
        }





        /// <summary>
        /// hilfreich für den Log: alle Felder von OCR-Info ausgeben
        /// </summary>
        /// <param name="tRec"></param>
        /// <param name="bIn"></param>
        /// <param name="bOut"></param>
        /// <param name="bPage"></param>
        /// <param name="PageInfos"></param>
        void LogOCRRec(OCRInfos tRec, bool bIn, bool bOut, bool bPage, OcrPageInfos PageInfos)
        {
            // Writes the record to the log in up to three blocks, chosen by bIn, bOut and bPage.
            // Coded fields index the name tables below, so a value outside a table's range throws;
            // the catch logs it and the rest of the output is skipped. DVBSOCR_DoOCR_CS calls this
            // with only bIn set, before the checks.
            try
            {
                string[] sTyp = { "", @"Text", @"Barcode" };
                string[] sSpeed = { "Accurate", "Balanced", "Fast" };
                string[] sOutFormat = { "", @"CSV", @"XML", @"Freetext", @"Char-Liste" };
                string[] sTrue = { "False", "True" };
                string[] sLanguage = { "English", "German" };
                // Orientation 0 maps to "Fehler", and values 1 to 4 map to the four rotations.
                string[] sOrientation = { "Fehler", "No Rotation", "Rotate Right", "Rotate Down", "Rotate Left" };

                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.00", "LogOCRRec", "#####################################  S T A R T   ######################################");
                if (bIn)
                {
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.01", "LogOCRRec", "FileName               : " + tRec.OCR_FileName);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.02", "LogOCRRec", "Typ                    : " + sTyp[tRec.OCR_Typ]);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.03", "LogOCRRec", "Speed                  : " + tRec.OCR_Speed.ToString(CultureInfo.InvariantCulture) + " = " + sSpeed[tRec.OCR_Speed]);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.04", "LogOCRRec", "Page (-1=alle)         : " + tRec.OCR_Page.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.05", "LogOCRRec", "Out-Format             : " + tRec.OCR_OutFormat.ToString(CultureInfo.InvariantCulture) + " = " + sOutFormat[tRec.OCR_OutFormat]);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.06", "LogOCRRec", "Language               : " + tRec.OCR_Language.ToString(CultureInfo.InvariantCulture) + " = " + sLanguage[tRec.OCR_Language]);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.07", "LogOCRRec", "Sonderzeichen          : " + tRec.OCR_Sonderzeichen);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.08", "LogOCRRec", "SaveToMemory           : " + tRec.OCR_SaveOCRToMemory.ToString(CultureInfo.InvariantCulture) + " = " + sTrue[tRec.OCR_SaveOCRToMemory]);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.09", "LogOCRRec", "SaveToFile             : " + tRec.OCR_SaveOCRToFile.ToString(CultureInfo.InvariantCulture) + " = " + sTrue[tRec.OCR_SaveOCRToFile] + " = " + tRec.OCR_SaveOCRFileName);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.10", "LogOCRRec", "SaveOCRImage           : " + tRec.OCR_SaveOCRImage.ToString(CultureInfo.InvariantCulture) + " = " + sTrue[tRec.OCR_SaveOCRImage] + " = " + tRec.OCR_SaveOCRImageFileName);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.11", "LogOCRRec", "SaveConverter          : " + tRec.OCR_SaveConverter.ToString(CultureInfo.InvariantCulture) + " = " + sTrue[tRec.OCR_SaveConverter] + " / " + tRec.OCR_SaveConverterType.ToString(CultureInfo.InvariantCulture) + " = " + tRec.OCR_SaveConverterFileName);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.12", "LogOCRRec", "SaveBMPFile            : " + tRec.OCR_SaveBMPFile.ToString(CultureInfo.InvariantCulture) + " = " + sTrue[tRec.OCR_SaveBMPFile] + " = " + tRec.OCR_SaveBMPFileName);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.13", "LogOCRRec", "Left                   : " + tRec.OCR_Frame_Left.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.14", "LogOCRRec", "Top                    : " + tRec.OCR_Frame_Top.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.15", "LogOCRRec", "Width                  : " + tRec.OCR_Frame_Width.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.16", "LogOCRRec", "Height                 : " + tRec.OCR_Frame_Height.ToString(CultureInfo.InvariantCulture));
                    // The password itself is never logged; "***" only shows that one is set.
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.17", "LogOCRRec", "Password               : " + (string.IsNullOrEmpty(tRec.OCR_Password) ? "" : "***"));
                }

                // allgemeine Infos
                if (bOut)
                {
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.20", "LogOCRRec", "RC                     : " + tRec.OCR_RC.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.21", "LogOCRRec", "PageCount              : " + tRec.OCR_PageCount.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.22", "LogOCRRec", "WordCount              : " + tRec.OCR_WordCount.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.23", "LogOCRRec", "Count                  : " + tRec.OCR_Count.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.24", "LogOCRRec", "OCR-Engine-Name        : " + tRec.OCR_EngineName);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.25", "LogOCRRec", "OCR-Engine-Version     : " + tRec.OCR_EngineVersion.ToString(CultureInfo.InvariantCulture));
                }

                // je Seite Informationen
                if (bPage)
                {
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.30", "LogOCRRec", "Format                 : " + PageInfos.OCR_Img_Format.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.31", "LogOCRRec", "Orientation            : " + PageInfos.OCR_Orientation.ToString(CultureInfo.InvariantCulture) + " = " + sOrientation[PageInfos.OCR_Orientation]);
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.32", "LogOCRRec", "Slope                  : " + PageInfos.OCR_Slope.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.33", "LogOCRRec", "DPI X/Y                : " + PageInfos.DPI_ORIG_X.ToString(CultureInfo.InvariantCulture) + " / " + PageInfos.DPI_ORIG_Y.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.34", "LogOCRRec", "DPI OCR X/Y            : " + PageInfos.DPI_OCR_X.ToString(CultureInfo.InvariantCulture) + " / " + PageInfos.DPI_OCR_Y.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.35", "LogOCRRec", "Page Width             : " + PageInfos.PageWidth.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.36", "LogOCRRec", "Page Height            : " + PageInfos.PageHeight.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.37", "LogOCRRec", "Recognized chars       : " + PageInfos.OCR_Stat_Rec_Chars.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.38", "LogOCRRec", "Recognized words       : " + PageInfos.OCR_Stat_Rec_Words.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.39", "LogOCRRec", "Rejected chars         : " + PageInfos.OCR_Stat_Reject_Chars.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.40", "LogOCRRec", "Suspected words        : " + PageInfos.OCR_Stat_Suspect_Words.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.41", "LogOCRRec", "Total zone count       : " + PageInfos.OCR_Stat_Zones.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.42", "LogOCRRec", "Table count            : " + PageInfos.OCR_Stat_Tables.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.43", "LogOCRRec", "Graphics count         : " + PageInfos.OCR_Stat_Grafics.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.44", "LogOCRRec", "Image loading time     : " + PageInfos.OCR_Stat_ImageLoadTime.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.45", "LogOCRRec", "Preprocessing time     : " + PageInfos.OCR_Stat_PreProcessTime.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.46", "LogOCRRec", "Decomposition time     : " + PageInfos.OCR_Stat_DecomposeTime.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.47", "LogOCRRec", "Recognition time       : " + PageInfos.OCR_Stat_RecognizeTime.ToString(CultureInfo.InvariantCulture));
                    WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.48", "LogOCRRec", "Full recognition time  : " + PageInfos.OCR_Stat_FullRecogTime.ToString(CultureInfo.InvariantCulture));
                }
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.99", "LogOCRRec", "#####################################  E N D E  #########################################");
            }
            catch (Exception e)
            {
                WriteLogging.Write(WriteLogging.LogMessageLevel.Information, "OCR01.020.98", "LogOCRRec", "Exception " + e.ToString());
            }
        }

        /// <summary>
        /// Einlesen der INI-Datei und Setzen der default-Werte
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="bDebug"></param>
        /// <param name="bExport"></param>
        /// <param name="sFileExt"></param>
        /// <param name="sIgnoreFileExt"></param>
        /// <param name="bLoadSettings"></param>
        void ReadIniFile(string sFileName, ref bool bDebug, ref bool bExport, ref string sFileExt, ref string sIgnoreFileExt, ref bool bLoadSettings)
        {
            // Reads KEY=VALUE lines and skips empty lines and lines starting with ';'. GetValue
            // uppercases keys and values, so "export=1" sets bExport, and any value other than 1
            // sets a flag to false. Keys missing from the file leave the ref values unchanged. A
            // missing file resets all five values to false or empty.
            string sDebug = "", sToken = "", sValue = "";
            try
            {
                FileInfo tIni = new FileInfo(sFileName);
                if (!tIni.Exists)
                {
                    bExport = false;
                    bDebug = false;
                    bLoadSettings = false;
                    sFileExt = "";
                    sIgnoreFileExt = "";
                }
                else
                {
                    StreamReader tReader = File.OpenText(sFileName);

                    while ((sDebug = tReader.ReadLine()) != null)
                    {
                        if ((sDebug.Length > 0) && (! sDebug.StartsWith(@";")))
                        {
                            GetValue(sDebug, ref sToken, ref sValue);
                            // set-Values
                            if (sToken.Equals(@"DEBUG"))
                            {
                                if (sValue == @"1")
                                {
                                    bDebug = true;
                                }
                                else
                                {
                                    bDebug = false;
                                }
                            }
                            if (sToken.Equals(@"EXPORT"))
                            {
                                if (sValue == @"1")
                                {
                                    bExport = true;
                                }
                                else
                                {
                                    bExport = false;
                                }
                            }
                            if (sToken.Equals(@"LOADSETTINGS"))
                            {
                                if (sValue == @"1")
                                {
                                    bLoadSettings = true;
                                }
                                else
                                {
                                    bLoadSettings = false;
                                }
                            }
                            if (sToken.Equals(@"FILEEXT"))
                            {
                                sFileExt = sValue;
                            }
                            if (sToken.Equals(@"IGNOREFILEEXT"))
                            {
                                sIgnoreFileExt = sValue;
                            }
                        }
                    }
                    // Close the file
                    tReader.Close();
                }
            }

            catch (Exception e)
            {
                // Read errors are printed and rethrown, so the exception reaches Connect.
                Console.WriteLine(Convert.ToString(e.Message));
                throw e;
            }
        }

        /// <summary>
        /// Split-Routine für gelesene INI-Zeile
        /// </summary>
        /// <param name="sLine"></param>
        /// <param name="sToken"></param>
        /// <param name="sValue"></param>
        void GetValue(string sLine, ref string sToken, ref string sValue)
        {
            // Splits at the first '=': "FileExt=.xyz" gives token "FILEEXT" and value ".XYZ".
            // Spaces are kept, so "DEBUG = 1" gives the token "DEBUG ", which matches no key. A
            // line without '=' makes Substring throw; the catch returns an empty token and value,
            // and ReadIniFile ignores the line.
            try
            {
                sLine = sLine.ToUpper(CultureInfo.InvariantCulture);
                int p = sLine.IndexOf("=");
                sToken = sLine.Substring(0, p);
                sValue = sLine.Substring(p + 1, sLine.Length - p - 1);
            }
            catch (Exception e)
            {
                Console.WriteLine(Convert.ToString(e.Message));
                sToken = "";
                sValue = "";
            }
        }

        /// <summary>
        /// Maps a return code to its German text by exact match. Codes without a case, including -1
        /// from DVBSOCR_DoOCR_CS, give "Fehlernummer nicht gefunden".
        /// </summary>
        public string DVBSOCR_GetErrorText_CS(int iErrNumber)
        {
            switch (iErrNumber)
            {
                case cRC_OK: return "Alles ok";
                case cRC_Error_DoOCR_Allg: return "DoOCR-Error Allgemein";

                case cRC_Error_Check_Filename: return "DoOCR-Error Check: File nicht gefunden";
                case cRC_Error_Check_File_Ext: return "DoOCR-Error Check: File-Extension nicht unterstützt";
                case cRC_Error_Check_File_Ignore_Ext: return "DoOCR-Error Check: File-Extension wird ignoriert";
                case cRC_Error_Check_Typ: return "DoOCR-Error Check: Typ fehlt/falsch (ungleich 1/2)";
                case cRC_Error_Check_Speed: return "DoOCR-Error Check: Speed Wert falsch (ungleich 0/1/2)";
                case cRC_Error_Check_Page: return "DoOCR-Error Check: Seitenzahl falsch (< -1)";
                case cRC_Error_Check_OutFormat: return "DoOCR-Error Check: Ausgabeformat falsch (ungleich 1/2/3)";
                case cRC_Error_Check_Language: return "DoOCR-Error Check: Sprache falsch (ungleich 0/1)";
                case cRC_Error_Check_SaveOCRToMemory: return "DoOCR-Error Check: SaveToMemory falsch (ungleich 0/1)";
                case cRC_Error_Check_SaveOCRToFile: return "DoOCR-Error Check: SaveToFile falsch (ungleich 0/1)";
                case cRC_Error_Check_SaveOCRFileName: return "DoOCR-Error Check: OCR-Filename nicht gefüllt";
                case cRC_Error_Check_SaveOCRImage: return "DoOCR-Error Check: SaveOCRImage falsch (ungleich 0/1)";
                case cRC_Error_Check_SaveOCRImageFileName: return "DoOCR-Error Check: SaveOCRImage-Filename nicht gefüllt";
                case cRC_Error_Check_SaveConverter: return "DoOCR-Error Check: SaveConverter falsch (ungleich 0/1)";
                case cRC_Error_Check_SaveConverterType: return "DoOCR-Error Check: SaveConverterType falsch (ungleich 1)";
                case cRC_Error_Check_SaveConverterFileName: return "DoOCR-Error Check: SaveConverter-Filename nicht gefüllt";
                case cRC_Error_Check_SaveBMPFile: return "DoOCR-Error Check: SaveBMPFile falsch (ungleich 0/1)";
                case cRC_Error_Check_SaveBMPFileName: return "DoOCR-Error Check: SaveBMP-Filename nicht gefüllt";
                case cRC_Error_Check_Allg: return "DoOCR-Error Check: Check Allgemeiner Fehler";

                case cRC_Error_SaveFreeTextDataNuance_Allg: return "DoOCR-Error Export: Export Freetext Allgemeiner Fehler";
                case cRC_Error_SaveCSVDataNuance_Allg: return "DoOCR-Error Export: Export CSV Allgemeiner Fehler";

                case cRC_Error_StartOCREngine_Engine_Init: return "DoOCR-Error: Fehler bei Engine-Init";
                case cRC_Error_StartOCREngine_Documents_Add: return "DoOCR-Error: Fehler bei Documents_Add";
                case cRC_Error_StartOCREngine_CheckOCRInfos: return "DoOCR-Error: Fehler bei Check OCR-Infos";
                case cRC_Error_StartOCREngine_LoadImage: return "DoOCR-Error: Fehler bei Load Image";
                case cRC_Error_StartOCREngine_ImageFileAdd: return "DoOCR-Error: Fehler bei Image-File-Add";
                case cRC_Error_StartOCREngine_LoadSettings: return "DoOCR-Error: Fehler bei Load Settings";
                case cRC_Error_StartOCREngine_Engine_Init_Exc: return "DoOCR-Error: Engine-Init hat Exception geworfen";
                case cRC_Error_StartOCREngine_Language_Dis: return "DoOCR-Error: Fehler bei Language Disable";
                case cRC_Error_StartOCREngine_Language_En: return "DoOCR-Error: Fehler bei Language Enable";
                case cRC_Error_StartOCREngine_Language_Plus: return "DoOCR-Error: Fehler bei Language Plus";
                case cRC_Error_StartOCREngine_RMTradeOff: return "DoOCR-Error: Fehler bei RMTrade_off";
                case cRC_Error_StartOCREngine_KeepOCR: return "DoOCR-Error: Fehler bei Keep OCR";
                case cRC_Error_StartOCREngine_SetPages: return "DoOCR-Error: Fehler bei Set Pages";
                case cRC_Error_StartOCREngine_LoopPages: return "DoOCR-Error: Fehler bei Loop Pages";

                case cRC_Error_StartOCREngine_GetFormat: return "DoOCR-Error: Fehler bei Get Format";
                case cRC_Error_StartOCREngine_getOrientation: return "DoOCR-Error: Fehler bei Get Orientation";
                case cRC_Error_StartOCREngine_GetDPI: return "DoOCR-Error: Fehler bei Get DPI";
                case cRC_Error_StartOCREngine_SetMORFax: return "DoOCR-Error: Fehler bei SetMORFax";
                case cRC_Error_StartOCREngine_SetBarcode: return "DoOCR-Error: Fehler bei Set Barcode";
                case cRC_Error_StartOCREngine_SetUserZone: return "DoOCR-Error: Fehler bei Set Userzone";

                case cRC_Error_StartOCREngine_SaveBMP: return "DoOCR-Error: Fehler bei Save BMP";
                case cRC_Error_StartOCREngine_ImagePreprocess: return "DoOCR-Error: Fehler bei Image Preprocess";
                case cRC_Error_StartOCREngine_Recognize: return "DoOCR-Error: Fehler bei Recognize";

                case cRC_Error_StartOCREngine_GetCharacters: return "DoOCR-Error: Fehler bei Get Characters";
                case cRC_Error_StartOCREngine_OCR_DPI: return "DoOCR-Error: Fehler bei OCR DPI";
                case cRC_Error_StartOCREngine_SaveStatistics: return "DoOCR-Error: Fehler bei Save Statistics";
                case cRC_Error_StartOCREngine_LogOCRRec: return "DoOCR-Error: Fehler bei Log OCR-Rec";
                case cRC_Error_StartOCREngine_SaveOCRImage: return "DoOCR-Error: Fehler bei Save OCR-Image";
                case cRC_Error_StartOCREngine_SaveOCRImageCheck: return "DoOCR-Error: Fehler bei Save OCR-Image-Check";
                case cRC_Error_StartOCREngine_SaveConverter: return "DoOCR-Error: Fehler bei Save Converter";
                case cRC_Error_StartOCREngine_SaveConverterCheck: return "DoOCR-Error: Fehler bei Save Converter-Check";
                case cRC_Error_StartOCREngine_Export: return "DoOCR-Error: Fehler bei Export";
                case cRC_Error_StartOCREngine_ExportCSV: return "DoOCR-Error: Fehler bei Export CSV";
                case cRC_Error_StartOCREngine_ExportFreetext: return "DoOCR-Error: Fehler bei Export Freetext";
                case cRC_Error_StartOCREngine_FillCharacters: return "DoOCR-Error: Fehler bei Fuellen des Character-Objekts";

                case cRC_Error_StartOCREngine_RC_Check: return "DoOCR-Error: Fehler bei RC-Check";
                case cRC_Error_StartOCREngine_EndLoop: return "DoOCR-Error: Fehler bei End Loop";

                case cRC_Error_StartOCREngine_Doc_Close: return "DoOCR-Error: Fehler bei Doc Close";
                case cRC_Error_StartLogging: return "DoOCR-Error: Error bei Start Logging";
                case cRC_Error_GetPositionFromOriginal_Allg: return "DoOCR-Error: Error bei GetPositionsFromOriginal";

                case cRC_Warn_SaveOCRImage: return "DoOCR-Warning: Warnung bei Save OCR-Image";
                case cRC_Warn_SaveConverter: return "DoOCR-Warning: Warnung bei Save Converter";
                case cRC_Warn_SaveBMPImage: return "DoOCR-Warning: Warnung bei Save BMP-Image";
                case cRC_Warn_SaveStatistics: return "DoOCR-Warning: Warnung bei Save Statistics";
                default: return "Fehlernummer nicht gefunden";
            }
        }

        #endregion
        #region IOcrEngineStarter Members

        /// <summary>
        /// Must run before the first OCR request. It applies the client remoting configuration:
        /// ClientConfig after token replacement, or DVBSOCR004Remote.config next to the assembly
        /// when ClientConfig is empty or not found. It then registers this object with the OCR
        /// service and points logging at the plug-in component's log folder. Finally it reads the
        /// INI, extends the extension list and wires both timers.
        /// </summary>
        public void Connect()
        {
            string logPath;

            string configFile = !string.IsNullOrEmpty(PipeSetup.ClientConfig) 
                ? TokenReplacer.ReplaceTokens(PipeSetup.ClientConfig, null) 
                : string.Empty;

            if (string.IsNullOrEmpty(configFile) || !System.IO.File.Exists(configFile))
            {
                configFile = System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    "DVBSOCR004Remote.config");
            }
            
            RemotingConfiguration.Configure(configFile, false);
            environmentManager = workItem.Services.Get<IEnvironmentManager>(true);
            // Registration makes this object available to the host's OCR service, which then
            // routes requests here.
            workItem.Services.Get<IOcrEngine>().AddEngine((IOcrEngineStarter)this);
            
            // Logging
            logPath = environmentManager.GetComponent(sCompIDTorderelOCR).LogPath;
            sLogPath = logPath;
            WriteLogging.IniFolder = logPath;
            WriteLogging.MinimumMessageLevel = WriteLogging.LogMessageLevel.Information;


            gFileExt = "";
            gIgnoreFileExt = "";

            // The INI is read from the log folder, because IniFolder was set to that folder just
            // above.
            ReadIniFile(WriteLogging.IniFolder + sIniFileName, ref gDebug, ref gExport, ref gFileExt, ref gIgnoreFileExt, ref gLoadSettings);
            if (gFileExt != "")
            {
                // Appended without a separator. Because sExtensions is searched by substring,
                // FILEEXT=.XYZ.ABC adds both extensions.
                sExtensions += gFileExt;
            }

            counter = 0;

            // The timer object is created only once. An interval of 30000 ms gives the 30 s idle
            // limit, and the timer starts switched off.
            if (timer == null)
                timer = new System.Timers.Timer();
            timer.Enabled = false;
            timer.Interval = 30000;
            timer.Elapsed += new ElapsedEventHandler(KillProcess);
            
            // Process-Quit-Timer
            processQuitTimer.Elapsed += new ElapsedEventHandler(processQuitTimer_Elapsed);
        }

        /// <summary>
        /// Stops the worker and clears its state through Quit.
        /// </summary>
        public void Disconnect()
        {
            Quit();
        }

        /// <summary>
        /// Fixed engine name reported to the host.
        /// </summary>
        public string DVBSOCR_GetEngineName()
        {
            return "Nuance OCR RecApi";
        }

        /// <summary>
        /// Filled by the configuration system. The getter creates a default instance on first read,
        /// so ServerConfig and ClientConfig can be read before any configuration arrives.
        /// </summary>
        [ConfigurationDependency(typeof(PipeSetup), NotPresentBehavior = NotPresentBehavior.Create)]
        public PipeSetup PipeSetup
        {
            get
            {
                return setup ?? (setup = new PipeSetup());
            }
            set
            {
                setup = value;
            }
        }

        /// <summary>
        /// When a configuration context is added, reads its PipeSetup and replaces the current one
        /// only if reading produced an object. Senders that are not configuration managers are
        /// ignored. A new ServerConfig takes effect at the next worker start, and ClientConfig only
        /// at the next Connect.
        /// </summary>
        [OnConfigurationContextAdded]
        public void OnConfigurationContextAdded(object sender, ConfigurationContextEventArgs eventArgs)
        {
            Guard.ArgumentNotNull(eventArgs, "eventArgs");

            IConfigurationManager repository = sender as IConfigurationManager;
            if (repository == null)
            {
                return;
            }

            PipeSetup config;
            repository.TryRead<PipeSetup>(out config, eventArgs.ConfigurationContext);
            if (config != null)
            {
                PipeSetup = config;
            }
        }

        /// <summary>
        /// Fetched from the work item's services on first use and then cached. It expands tokens in
        /// the configured pipe file paths.
        /// </summary>
        private ITokenReplacer TokenReplacer
        {
            get
            {
                return tokenReplacer ?? (tokenReplacer = workItem.Services.Get<ITokenReplacer>());
            }
        }

        #endregion
    }
}
