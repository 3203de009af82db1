/*
 * Filters trace messages against one shared, process-wide minimum severity and writes each message
 * that passes as a single formatted line. Callers should set MinimumMessageLevel first, because
 * the static field starts at Never and nothing is written until it changes.
 */
using System;
using System.ComponentModel;
using Torderel.Framework.Diagnostics;

namespace TORDEREL.TOOLS.OCR.DVBSOCR004
{
    public class WriteLogging
    {
        #region Definitionen

        public enum LogMessageLevel
        {
            /// <summary>
            /// As the minimum, Never turns all output off. As a message level, it is below every
            /// other minimum, so such a message is not written.
            /// </summary>
            Never = 0,
            Information = 1,
            Warning = 2,
            Error = 3,
            /// <summary>
            /// Allways is the highest value, so it passes any minimum except Never.
            /// </summary>
            Allways = 4
        }

        #endregion

        #region Properties

        private static string iniFolder;
        /// <summary>
        /// copies data for iniFolder
        /// </summary>
        public static string IniFolder
        {
            get { return iniFolder; }
            set { iniFolder = value; }
        }

        private static LogMessageLevel minimumMessageLevel;

        public static LogMessageLevel MinimumMessageLevel
        {
            get { return minimumMessageLevel; }
            set { minimumMessageLevel = value; }
        }

        #endregion Properties

        #region Methods

        ///<summary>
        /// Write messages, alerts and information to the trace
        ///</summary>
        ///<param name="logMessageLevel">Level of the event (LOGMESSAGELEVEL).</param>
        ///<param name="sKey">Key of the event (STRING).</param>
        ///<param name="sSource">Source of the event(STRING).</param>
        ///<param name="sMessage">Description of the event(STRING).</param>
        public static void Write(LogMessageLevel logMessageLevel, string sKey, string sSource, string sMessage)
        {
            try
            {
                if (logMessageLevel.Equals(null))
                {
                    logMessageLevel = LogMessageLevel.Allways;
                }

                // Null text is replaced with placeholders so the joined line always has all three
                // parts.
                if (sKey == null) { sKey = "No-KEY"; }
                if (sSource == null) { sSource = "No-SOURCE"; }
                if (sMessage == null) { sMessage = "No-MESSAGE"; }

                // Example: with the minimum set to Warning (2), Warning and Error messages are
                // written and an Information (1) message is dropped.
                if ((minimumMessageLevel != LogMessageLevel.Never) && (logMessageLevel >= minimumMessageLevel))
                {
                    // Every message is sent at verbose level under one fixed category in the form
                    // "key - source : message".
                    Tracer.Verbose("Torderel.Tools.Ocr.DVBSOcr004.Info", sKey + " - " + sSource + " : " + sMessage);
                }
            }
            catch (Exception e)
            {
                // Exceptions are reported on the console rather than rethrown to the caller.
                Console.WriteLine("Error in WriteLogging.Write " + e.Message);
            }
        }
        #endregion
    }
}
