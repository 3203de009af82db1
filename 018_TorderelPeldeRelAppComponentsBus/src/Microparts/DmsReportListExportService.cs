/*
 * Exports the report list held by the work item's list-state handler to an HTML file and, when
 * configured, to a semicolon-separated file in a folder the user confirms. ExportReportList runs
 * the steps in a fixed order: fetch the model, find a starting folder from the INI setting or the
 * configuration database, let the folder browser decide, store the chosen folder back, build a
 * base file name with an optional timestamp, write the HTML and then the CSV, and finally open the
 * HTML if asked. Every step reads its switches from the lazily resolved Setup. Failures other than
 * system exceptions are recorded and reach the caller as DmsAppComponentsBusinessException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation.Services;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.ReportDialog;
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
    /// <summary>
    /// Class <c>DmsReportListExportService</c> implements the logic
    /// and UI eventhandling of a Microservice object to be part of a WorkItem.
    /// It comes with a button (menu-entry and context-menu-entry), which allow you to export
    /// the binded list contents to various data formats.
    /// </summary>
    [Service(typeof(IDmsReportListExportService))]
    public sealed class DmsReportListExportService :
        DmsBaseMicropartService,
        IDmsReportListExportService
    {
        #region Fields ------------------------------------------------------

        /// <summary>
        /// Filled on the first read of Setup and never reset in this class, so the setup chosen
        /// then is used for the lifetime of this service instance.
        /// </summary>
        private IDmsReportListExportServiceSetup _setup;

        #endregion

        public IDmsReportListExportServiceSetup Setup
        {
            // Resolves once: the configuration context whose key matches the plug-in name,
            // compared case-insensitively, is read into a setup object; if there is no such
            // context or TryRead fails, the shared DefaultSetup is used instead, so this getter
            // never returns null.
            [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", MessageId = "ContextException")]
            get
            {
                // do we have a SSOT?
                if (_setup == null)
                {
                    //1st try <config-context> given per -> "Torderel.PeldeRel.AppComponents.ReportDialog.PlugIn"
                    var context = ConfigurationManager.FindConfigurationContext(
                        configContext => String.Equals(configContext.Key, "Torderel.PeldeRel.AppComponents.ReportDialog.PlugIn",
                                                        StringComparison.OrdinalIgnoreCase));
                    DmsReportListExportServiceSetup setup;
                    if (context != null &&
                        ConfigurationManager.TryRead(out setup, context))
                    {
                        _setup = setup;
                    }

                    // if we have NO SSOT then set to our fallback ....
                    if (_setup == null)
                    {
                        // Reached when there is no matching context or it could not be read; all
                        // instances using the fallback then share the same default object.
                        _setup = DmsReportListExportServiceSetup.DefaultSetup;
                    }
                }
                return _setup;
            }
        }

        #region Public Methods ----------------------------------------------

        /// <summary>
        /// Export of the defined list-item from the list view of <c>ArchiveWindow</c>.
        /// </summary>
        /// <mdb:design-assumption id="DD_AppComponents_S14131_01">
        /// List's contents are provided with data binding: every visible row in the list 
        /// has a corresponding object (member of a collection).
        /// </mdb:design-assumption>
        /// <mdb:design-decision id="DD_AppComponents_S14131_04">
        /// Data will only be exported rows, which are visible from list-view. One entry can be as a collection of properties 
        /// -> visible columns.
        /// </mdb:design-decision>
        public void ExportReportList(bool autoOpenHtml = true)
        {
            // Everything below, including the guard checks, funnels into the handler so the caller
            // sees either success or a recorded business exception.
            try
            {
                // guard the report-list model ...
                var reportListModel = GuardReportListModel();

                // evaluate the target directory where to export
                var targetPath = GetExportTargetPath();
                // A null or empty folder ends the export without writing, storing or opening
                // anything; GetTargetPathFromFolderBrowser returns null, for example, when the
                // folder browser gives no folder.
                if (!String.IsNullOrEmpty(targetPath))
                {
                    // store the export Target path (if needed)
                    StoreTargetPath(targetPath);

                    // define the export file ....
                    var baseFileName = GetExportBaseFileName(targetPath);

                    // export the list to HTML ...
                    string htmlExportName;
                    // The HTML file is written before the CSV, so an exception while writing the
                    // HTML means no CSV is produced; htmlExportName receives the base name with
                    // .html appended and is later handed to OpenExportedHtml.
                    ExportReportListToHtml(reportListModel.ColumnHeaders, reportListModel.ColumnValues, baseFileName, out htmlExportName);

                    // export the list to CSV ...
                    ExportReportListToCsv(reportListModel.ColumnHeaders, reportListModel.ColumnValues, baseFileName);

                    // open the exported HTML file
                    OpenExportedHtml(autoOpenHtml, htmlExportName);
                }
            }
            catch (Exception exception)
            {
                // System exceptions are rethrown unchanged and are not recorded here.
                if (DmsExceptionHelper.IsSystemException(exception))
                    throw;
                // Every other failure is recorded under the microparts trace category before it is
                // rethrown or wrapped.
                DmsRecorder.RecordError(Reasons.DevelopmentError, ReportDialogModule.ExportReportList,
                                        "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", exception);
                // Business exceptions, including those raised by the guards in this class, keep
                // their type; anything else, such as an IOException from creating a file, is
                // wrapped with the original as inner exception.
                if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(exception))
                    throw;
                // wrap!
                throw new DmsAppComponentsBusinessException("Error in Export -> see inner-exception", exception);
            }
        }
        #endregion

        #region Private methods ---------------------------------------------

        /// <summary>
        /// Fetches the model from the list-state handler registered in the work item's services and
        /// throws a business exception if either the handler or its model is null, so the later
        /// steps can rely on a model being present.
        /// </summary>
        private IDmsReportListModel GuardReportListModel()
        {
            IDmsReportListModel reportListModel;
            // The handler is looked up on every export, so the model reflects the list as it is at
            // the moment of export.
            var listStateHandler = WorkItem.Services.Get<IDmsReportListStateHandler>();

            if (listStateHandler != null)
            {
                reportListModel = listStateHandler.ReportListModel;

                if (reportListModel == null)
                    throw new DmsAppComponentsBusinessException("report-list-model is <null>");
            }
            else
            {
                throw new DmsAppComponentsBusinessException("report-state-handler is <null>!");
            }
            return reportListModel;
        }
        /// <summary>
        /// Finds the folder in three stages: the last path stored in the INI file, otherwise the
        /// configuration database, and finally the folder browser, which receives the earlier
        /// result; the browser's answer replaces that result completely.
        /// </summary>
        private string GetExportTargetPath()
        {
            var targetPath = GetTargetPathFromDmsIni();

            // is it (still) empty then get from the <config-db>
            if (String.IsNullOrEmpty(targetPath))
            {
                // Only consulted when the INI lookup is switched off, unavailable or returned an
                // empty value.
                targetPath = GetTargetPathFromConfigDb();
            }

            // if we want to be flexible then pop-up the <folder-browser>
            targetPath = GetTargetPathFromFolderBrowser(targetPath);
            // May be null; ExportReportList treats null or empty as "do not export".
            return targetPath;
        }

        // ----------------------------------------

        private string GetTargetPathFromDmsIni()
        {
            // Stays null when UseDmsIniPath is off or no configuration handler is available;
            // otherwise it is read from section MultiSelectLog, key LastPath, the same entry
            // StoreTargetPath writes.
            string targetPath = null;

            // use DMS-ini-path
            if (Setup.Configuration.UseDmsIniPath)
            {
                // path from Saperion DMS-ini
                var configHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>(null);
                if (configHandler != null)
                {
                    targetPath = configHandler.GetConfigurationValue("MultiSelectLog", "LastPath");
                }
            }
            return targetPath;
        }

        // ----------------------------------------

        private string GetTargetPathFromConfigDb()
        {
            // Only a DmsInfrastructureException from the first key switches to the second key; an
            // exception from the second lookup propagates to ExportReportList.
            try
            {
                // path from Component user path
                return DmsConfigDb.GetComponentUserConfigPath("K0005198");
            }
            catch (DmsInfrastructureException)
            {
                // or fallback to: Archive User Path
                return DmsConfigDb.GetComponentUserConfigPath("K0005199");
            }
        }

        // ----------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "Argument_0")]
        private string GetTargetPathFromFolderBrowser(string targetPath)
        {
            // Stays targetPath when the browser is skipped (SkipFolderBrowser set).
            string folderTargetPath = targetPath;

            if (!Setup.Configuration.SkipFolderBrowser)
            {
                // config for <folder browser> could be empty? then use the default from Framework
                var folderBrowserService = WorkItem.Services.Get<IDmsFolderBrowserService>();

                // A missing browser service is treated as an error rather than falling back to
                // targetPath.
                if (folderBrowserService != null)
                {
                    // config could be just Default ... set at 2nd position
                    var description = GetString("Torderel_PeldeRel_AppComponents_Microparts_FolderBrowser_Description");

                    // The description text comes from the resources, and the candidate path from
                    // the earlier stages, which may be null, is passed along; the browser's return
                    // value is the final folder.
                    folderTargetPath = folderBrowserService.GetDestinationPath(description, targetPath);
                }
                else
                {
                    // Raised as a business exception, so ExportReportList rethrows it without
                    // wrapping.
                    throw new DmsAppComponentsBusinessException("folder-browser UI-service is <null>");
                }
            }
            return folderTargetPath;
        }

        // ----------------------------------------

        private void StoreTargetPath(string targetPath)
        {
            // Export if configured and target-path eists
            if (Setup.Configuration.UseDmsIniPath && !String.IsNullOrEmpty(targetPath) && Directory.Exists(targetPath))
            {
                // path saved into Saperion DMS-ini
                var configHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>(null);
                // Only reached when the INI path is switched on and the folder exists, so a folder
                // that has disappeared is never written back.
                if (configHandler != null)
                {
                    // Written as a Windows INI value to the same section and key that
                    // GetTargetPathFromDmsIni reads, so the next export starts from this folder.
                    configHandler.SetConfigurationValue("MultiSelectLog", "LastPath",
                                                        targetPath, IniType.WindowsIni);
                }
            }
        }

        // ----------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "Argument_0")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", MessageId = "stream")]
        private string GetExportBaseFileName(string targetPath)
        {
            // Repeats the checks because the folder browser result itself is not checked for
            // existence; a folder that does not exist stops the export here.
            if (String.IsNullOrEmpty(targetPath))
                throw new ArgumentNullException("targetPath", "target-path is <null>");
            if (!Directory.Exists(targetPath))
                throw new ArgumentException("target-path does not exist!");

            // add a timestamp to the end of base-file_name ...
            string exportBaseFileName;        // with timestamp?
            // A null or empty TimestampFormat means a fixed file name, so each export overwrites
            // the previous files because both writers open with FileMode.Create.
            if (!String.IsNullOrEmpty(Setup.Configuration.TimestampFormat))
            {
                // Builds the format in two passes: with BaseFilename ReportListData and
                // TimestampFormat yyyy-MM-dd_HH-mm-ss the first Format gives
                // ReportListData_{0:yyyy-MM-dd_HH-mm-ss}, because the doubled braces collapse to
                // single ones, and the second Format fills in the current local time. Braces
                // inside BaseFilename or TimestampFormat would be read as format items.
                var formatString = String.Format(CultureInfo.CurrentCulture, "{0}_{{0:{1}}}",
                                                 Setup.Configuration.BaseFilename, Setup.Configuration.TimestampFormat);
                exportBaseFileName = String.Format(CultureInfo.CurrentCulture,
                                                   formatString, DateTime.Now);
            }
            else
            {
                // The configured name is used as is, without timestamp.
                exportBaseFileName = Setup.Configuration.BaseFilename;
            }

            // The result has no extension; each writer appends its own, so the HTML and CSV files
            // share the folder, name and timestamp.
            exportBaseFileName = Path.Combine(targetPath, exportBaseFileName);

            return exportBaseFileName;
        }

        // ----------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "Argument_0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "Argument_1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "Argument_2")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", MessageId = "stream")]
        private void ExportReportListToHtml(IEnumerable<ReportListColumnHeader> headers,
                                            IEnumerable<ReportListColumnValue[]> values,
                                            string baseFileName,
                                            out string exportFileName)
        {
            // The arguments are checked again even though ExportReportList passes the model's
            // sequences, so a null sequence fails with a clear parameter name.
            if (headers == null)
                throw new ArgumentNullException("headers", "NO headers given!");
            if (values == null)
                throw new ArgumentNullException("values", "NO values given!");
            if (String.IsNullOrEmpty(baseFileName))
                throw new ArgumentNullException("baseFileName", "NO baseFileName given!");

            // The recorder scope brackets the whole file creation and carries the file name for
            // tracing.
            using (var recorderScope = DmsRecorder.RecordScope(
                        Reasons.InternalProcessing, ReportDialogModule.ExportReportListToHtml, baseFileName,
                        "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
            {
                // The extension is appended here, so exportFileName is the full path of the file
                // actually created.
                baseFileName += ".html";
                exportFileName = baseFileName;

                // open for writing
                var file = new FileStream(baseFileName, FileMode.Create);
                // The StreamWriter owns the FileStream, and disposing the writer flushes and
                // closes the file; Encoding.Default is the system ANSI code page on .NET
                // Framework.
                using (var writer = new StreamWriter(file, System.Text.Encoding.Default))
                {
                    // write headers ...
                    WriteHtmlRootElement(writer, true);

                    // The calls below must run in this order to produce a well-formed page:
                    // doctype and opening html, head, body with the table, then the closing html
                    // tag.
                    WriteHeadElement(writer);

                    WriteBodyElement(writer, headers, values);

                    WriteHtmlRootElement(writer, false);

                    // Recorded inside the using block, that is, before the writer is flushed and
                    // the file closed.
                    recorderScope.RecordInformation("HTML successfully created!");
                }
            }
        }

        // ----------------------------------------

        private void WriteHtmlRootElement(StreamWriter writer, bool open)
        {
            if (writer == null) 
                throw new ArgumentNullException("writer", "writer is <null>");

            // True writes the doctype followed by the opening tag; false writes only the closing
            // tag, so the two calls must bracket all other output.
            if (open)
            {
                writer.WriteLine("<!DOCTYPE html>");
                writer.WriteLine("<html>");
            }
            else
            {
                writer.WriteLine("</html>");
            }
        }

        // ----------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "writer")]
        private void WriteHeadElement(StreamWriter writer)
        {
            if (writer == null) 
                throw new ArgumentNullException("writer", "writer is <null>");

            // The title text is the dialog caption from the resources, the same key
            // WriteCaptionText uses for the page heading.
            writer.WriteLine("<head>");
            // content header
            writer.WriteLine("<title>{0}</title>", GetString("Torderel_PeldeRel_AppComponents_Microparts_ReportDialog_Caption"));
            // Adds the stylesheet inside head only when the configuration asks for it.
            WriteStyleElement(writer);

            writer.WriteLine("</head>");
        }

        // ----------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "writer")]
        private void WriteStyleElement(StreamWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer", "writer is <null>");

            // Requires both the switch and a non-empty template; otherwise no style element is
            // written and the table is shown with the browser's default look.
            if (Setup.Configuration.HtmlUseStyleTemplate && !String.IsNullOrEmpty(Setup.Configuration.HtmlStyleTemplate))
            {
                writer.WriteLine("<style type=\"text/css\">");

                // The template is copied verbatim, including its line breaks, into the style
                // element.
                writer.WriteLine(Setup.Configuration.HtmlStyleTemplate);
                writer.WriteLine("</style>");
            }
        }

        // ----------------------------------------

        private void WriteBodyElement(StreamWriter writer,
                                      IEnumerable<ReportListColumnHeader> headers,
                                      IEnumerable<ReportListColumnValue[]> values)
        {
            if (writer == null)
                throw new ArgumentNullException("writer", "writer is <null>");
            if (headers == null)
                throw new ArgumentNullException("headers", "NO headers given!");
            if (values == null)
                throw new ArgumentNullException("values", "NO values given!");

            // Body layout: the caption heading, then one table holding the header row followed by
            // one row per data row.
            writer.WriteLine("<body>");
            WriteCaptionText(writer);
            WriteTableElement(writer, true);
            WriteTableHeader(writer, headers);
            WriteTableBody(writer, values);
            WriteTableElement(writer, false);
            writer.WriteLine("</body>");
        }

        // ----------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "writer")]
        private void WriteCaptionText(StreamWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer", "writer is <null>");

            // Loaded through ResourceDataManager from the microparts text resources, while the
            // page title in WriteHeadElement uses GetString with the same key.
            var caption = ResourceDataManager.Get<String>("Torderel_PeldeRel_AppComponents_Microparts_ReportDialog_Caption",
                                                          "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");
            writer.WriteLine("<h1>{0}</h1>", caption);
        }

        // ----------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "writer")]
        private void WriteTableElement(StreamWriter writer, bool open)
        {
            if (writer == null)
                throw new ArgumentNullException("writer", "writer is <null>");

            if (open)
            {
                writer.WriteLine("<table>");
            }
            else
            {
                writer.WriteLine("</table>");
            }
        }

        // ----------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "writer")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "headers")]
        private void WriteTableHeader(StreamWriter writer,
                                      IEnumerable<ReportListColumnHeader> headers)
        {
            if (writer == null)
                throw new ArgumentNullException("writer", "writer is <null>");
            if (headers == null)
                throw new ArgumentNullException("headers", "NO headers given!");
            // Headers are materialised once; an empty header list writes no header row, leaving a
            // table with data rows only.
            var hdrElements = headers.ToArray();
            if (hdrElements.Length != 0)
            {
                writer.WriteLine("<tr>");

                foreach (var hdrItem in hdrElements)
                {
                    // Each title goes through EncodeHtmlText, so markup characters in a title show
                    // up as text.
                    writer.WriteLine("<th>{0}</th>", EncodeHtmlText(writer, hdrItem.Title));
                }
                writer.WriteLine("</tr>");
            }
        }

        // ----------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "writer")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "values")]
        private void WriteTableBody(StreamWriter writer,
                                    IEnumerable<ReportListColumnValue[]> values)
        {
            if (writer == null)
                throw new ArgumentNullException("writer", "writer is <null>");
            if (values == null)
                throw new ArgumentNullException("values", "NO values given!");
            // Rows are materialised once; each row array becomes one tr with one td per array
            // element in index order, which is the column position the model used, and an empty
            // list writes no rows at all.
            var valueRows = values.ToList();
            if (valueRows.Count > 0)
            {
                foreach (var valueRow in valueRows)
                {
                    writer.WriteLine("<tr>");

                    foreach (var valueItem in valueRow)
                    {
                        // Cell values are formatted and encoded the same way as the header titles.
                        writer.WriteLine("<td>{0}</td>", EncodeHtmlText(writer, valueItem?.Value));
                    }
                    writer.WriteLine("</tr>");
                }
            }
        }

        // ----------------------------------------

        private static string EncodeHtmlText(StreamWriter writer, object value)
        {
            // Formats the value with the writer's format provider and then HTML-encodes the
            // result; String.Format turns a null value into an empty string, and a title such as
            // a<b is written as a&lt;b.
            return WebUtility.HtmlEncode(String.Format(writer.FormatProvider, "{0}", value));
        }

        // ----------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "Argument_0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "Argument_1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "Argument_2")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", MessageId = "stream")]
        private void ExportReportListToCsv(IEnumerable<ReportListColumnHeader> headers,
                                           IEnumerable<ReportListColumnValue[]> values,
                                           string baseFileName)
        {
            // Same checks as the HTML export; they run even when CSV export is switched off.
            if (headers == null)
                throw new ArgumentNullException("headers", "NO headers given!");
            if (values == null)
                throw new ArgumentNullException("values", "NO values given!");
            if (String.IsNullOrEmpty(baseFileName))
                throw new ArgumentNullException("baseFileName", "NO baseFileName given!");

            // Export if configured to CSV
            if (Setup.Configuration.ExportToCsv)
            {
                // Only reached when ExportToCsv is set; otherwise this method returns without
                // creating a file.
                using (var recorderScope = DmsRecorder.RecordScope(
                       Reasons.InternalProcessing, ReportDialogModule.ExportReportListToCsv, baseFileName,
                       "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
                {
                    // Appended to the same base name as the HTML file, so both exports carry the
                    // same name and timestamp.
                    baseFileName += ".csv";
                    // open for writing
                    var file = new FileStream(baseFileName, FileMode.Create);
                    // Same encoding and ownership as the HTML writer: disposing the writer closes
                    // the file.
                    using (var writer = new StreamWriter(file, System.Text.Encoding.Default))
                    {
                        // write headers ...
                        WriteCsvHeaders(writer, headers);

                        // write body artifacts ...
                        WriteCsvBody(writer, values);

                        // Recorded before the writer is disposed.
                        recorderScope.RecordInformation("CSV successfully created!");
                    }
                }
            }
        }

        // ----------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "writer")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "headers")]
        private void WriteCsvHeaders(StreamWriter writer,
                                     IEnumerable<ReportListColumnHeader> headers)
        {
            if (writer == null)
                throw new ArgumentNullException("writer", "writer is <null>");
            if (headers == null)
                throw new ArgumentNullException("headers", "NO headers given!");

            // Tracks the first field so that semicolons are written only between fields: titles
            // Name and Date give the line Name;Date.
            var isFirst = true;

            foreach (var header in headers)
            {
                if (isFirst)
                {
                    // Titles are written as they are, without quoting or escaping.
                    writer.Write("{0}", header.Title);
                    isFirst = false;
                }
                else
                {
                    writer.Write(";{0}", header.Title);
                }
            }
            // Ends the header line even when there are no headers, which leaves an empty first
            // line.
            writer.WriteLine();
        }

        // ----------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "writer")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "values")]
        private void WriteCsvBody(StreamWriter writer,
                                  IEnumerable<ReportListColumnValue[]> values)
        {
            if (writer == null)
                throw new ArgumentNullException("writer", "writer is <null>");
            if (values == null)
                throw new ArgumentNullException("values", "NO values given!");

                // One output line per row array, with the cells in array index order, the same
                // order as the HTML table.
                foreach (var csvRow in values)
                {
                    // Reset for every row so each line starts without a separator.
                    var isFirst = true;
                    foreach (var csvColumn in csvRow)
                    {
                        if (isFirst)
                        {
                            // Values are formatted by the writer's format provider, so numbers and
                            // dates follow that culture; a null value becomes an empty field.
                            writer.Write("{0}", csvColumn?.Value);
                            isFirst = false;
                        }
                        else
                        {
                            writer.Write(";{0}", csvColumn?.Value);
                        }
                    }
                    // A row array with no elements still produces an empty line.
                    writer.WriteLine();
                }
        }

        // ----------------------------------------

        /// <summary>
        /// Open the exported HTML file, if corresponing configuration option is set.
        /// </summary>
        /// <param name="autoOpenHtml">
        /// <c>true</c> if the HTML file should be auto-opened (using internal evidence concerning config), otherwise <c>false</c>.
        /// </param>
        /// <param name="htmlExportName">
        /// A <see cref="String"/> which contains the name of the HTML file.
        /// </param>
        private void OpenExportedHtml(bool autoOpenHtml, string htmlExportName)
        {
            // Checked before the try block, so a null name is not swallowed below but goes to
            // ExportReportList's handler.
            if (htmlExportName == null)
                throw new ArgumentNullException("htmlExportName", "NO HTML file!");

            using (var recorderScope = DmsRecorder.RecordScope(
                Reasons.InternalProcessing, ReportDialogModule.OpenExportedHtml, htmlExportName,
                "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
            {
                try
                { 
                    // Opens only when the caller asked for it and the file exists; Process.Start
                    // with a file path launches the application associated with the .html
                    // extension.
                    if (autoOpenHtml && File.Exists(htmlExportName))
                    {
                        // open file with default application
                        Process.Start(htmlExportName);
                    }
                    else
                    {
                        // Covers both "not requested" and "file not found".
                        recorderScope.RecordInformation("NO action taken...");
                    }
                }
                catch (Exception exception)
                {
                    // System exceptions still propagate, as in ExportReportList.
                    if (DmsExceptionHelper.IsSystemException(exception))
                        throw;
                    // Any other failure to open is recorded and swallowed, so an export that has
                    // already written its files is not reported as failed.
                    DmsRecorder.RecordError(Reasons.DevelopmentError, ReportDialogModule.OpenExportedHtml,
                        "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", exception);
                    // continue ....
                }
            }
        }

        #endregion
    }
}
