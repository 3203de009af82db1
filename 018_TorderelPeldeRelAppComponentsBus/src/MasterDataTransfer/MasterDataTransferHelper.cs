/*
 * Writes transferred XML, optionally preceded by an error message, to a dump file in the
 * component's user log folder. Only the last five dumps per base name are kept: existing files
 * shift up one number, and the oldest is dropped, so the newest dump always has number 1. Failures
 * while writing are recorded instead of thrown.
 */
using System;
using System.Globalization;
using System.IO;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    /// <summary>
    /// Hilfsfunktionen zum Schreiben von Dump-Dateien für den Stammdatentransfer.
    /// </summary>
    public static class MasterDataTransferHelper
    {
        /// <summary>
        /// Dump erzeugen
        /// </summary>
        public static void DumpXml(string fileName, string xml, Exception exception)
        {
            using (DmsRecorder.RecordScope(Reasons.Debug, OpCodes.MasterDataTransferHelperModule.DumpXml, null, Namespace.TraceCategory))
            {
                // A blank name or blank XML means nothing is written and no folder is created.
                if (string.IsNullOrWhiteSpace(fileName) || string.IsNullOrWhiteSpace(xml))
                {
                    return;
                }

                if (!string.IsNullOrWhiteSpace(xml))
                {
                    try
                    {
                        var componentPath = DmsConfigDb.GetComponentUserLogPath("K0005198");
                        if (!Directory.Exists(componentPath))
                        {
                            Directory.CreateDirectory(componentPath);
                        }

                        // Trimming keeps spaces out of the file names, so " Export " and "Export"
                        // share one rotation set.
                        fileName = fileName.Trim();

                        var filename = string.Empty;
                        // Counting down from 5 frees each slot before the next lower file moves
                        // into it. Export5.txt is deleted, then 4 becomes 5, 3 becomes 4, 2
                        // becomes 3 and 1 becomes 2, and missing numbers are skipped. When the
                        // loop ends, filename names slot 1, which receives the new dump.
                        for (var i = 5; i > 0; i--)
                        {
                            filename = Path.Combine(componentPath, string.Format(CultureInfo.InvariantCulture, "{0}{1}.txt", fileName, i));
                            if (File.Exists(filename))
                            {
                                if (i == 5)
                                {
                                    File.Delete(filename);
                                }
                                else
                                {
                                    // The creation time is read before the move and set again
                                    // afterwards, so the renamed file keeps the time it was first
                                    // written.
                                    var dateTime = File.GetCreationTime(filename);

                                    var filenameMoved = Path.Combine(componentPath, string.Format(CultureInfo.InvariantCulture, "{0}{1}.txt", fileName, i + 1));
                                    File.Move(filename, filenameMoved);

                                    File.SetCreationTime(filenameMoved, dateTime);
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(filename))
                        {
                            if (exception != null)
                            {
                                File.WriteAllText(filename, exception.Message + Environment.NewLine + xml);
                            }
                            else
                            {
                                File.WriteAllText(filename, xml);
                            }
                        }
                    }
                    catch (Exception exception2)
                    {
                        // Any failure inside the dump work is recorded as an error and swallowed,
                        // so DumpXml returns normally.
                        DmsRecorder.RecordError(Reasons.Debug, OpCodes.MasterDataTransferHelperModule.DumpXml, Namespace.TraceCategory, exception2);
                    }
                }
            }
        }
    }
}
