/*
 * Holds the export service's configuration data and provides a built-in default. A setup wraps one
 * DmsReportListExportServiceSetupData object; a null one is replaced by the default's data object,
 * and an empty Version is set to 1.0. DefaultSetup is created on first use and then shared; it
 * turns on CSV export, the INI-stored folder, the folder browser, a timestamped base name and the
 * built-in stylesheet.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.Framework.ConfigurationModel;

namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    /// <summary>
    /// Class <c>DmsReportListExportServiceSetup</c> adds behavior and logic to our 
    /// configuration data-class <c>DmsReportListExportServiceSetupData</c>.
    /// <remarks>You write your config-data only in the <c>Configuration</c> property of your setup object, 
    /// this object is deserialized (by the .NET configuration system) from XML-configure-files
    /// and stored in the instance of the plug-in class.</remarks>
    /// </summary>
    [Torderel.Framework.ConfigurationModel.ConfigurationSerializable(typeof (DmsReportListExportServiceSetupData))]
    public sealed class DmsReportListExportServiceSetup :
        IDmsReportListExportServiceSetup,
        IDisposable
    {
        #region Fields ------------------------------------------------------
        
        /// <summary>
        /// Base file name without extension; the export service appends the timestamp and the .html
        /// or .csv extension.
        /// </summary>
        internal const string ReportListFileName = "ReportListData";
        /// <summary>
        /// Custom date-time format using only digits, dashes and an underscore, so the resulting
        /// file name contains no characters such as ':' that file names do not allow.
        /// </summary>
        internal const string DefaultTimeStamp = "yyyy-MM-dd_HH-mm-ss";
        /// <summary>
        /// Written verbatim into the HTML style element: bordered table cells with collapsed
        /// borders and padding, shaded even rows, and fonts for the cells and the heading.
        /// </summary>
        internal const string DefaultCssTemplate = "table, th, tr, td {\n" +
                                                   "border: 1px solid #5EB226;\n" +
                                                   "border-collapse: collapse;\n" +
                                                   "padding: 5px;}\n" +
                                                   "th {\n" +
                                                   "font-family: \"Segoe UI\", sans-serif;\n" +
                                                   "}\n" +
                                                   "td {\n" +
                                                   "font-family: \"Segoe UI\", sans-serif;\n" +
                                                   "}\n" +
                                                   "tr:nth-child(even) {\n" +
                                                   "background-color: #E1EFCF;\n" +
                                                   "}\n" +
                                                   "h1 {\n" +
                                                   "font-family: Georgia, serif;\n" +
                                                   "color: #039A9A;\n" +
                                                   "}\n";

        /// <summary>
        /// Shared by every setup constructed with null data and by the service's fallback.
        /// </summary>
        private static DmsReportListExportServiceSetup _defaultSetup;
        private DmsReportListExportServiceSetupData _serviceSetupData;

        #endregion

        internal static DmsReportListExportServiceSetup DefaultSetup
        {
            get
            {
                // Created on the first read and reused afterwards.
                if (_defaultSetup == null)
                {
                    _defaultSetup = new DmsReportListExportServiceSetup (
                        new DmsReportListExportServiceSetupData
                        {
                            ExportToCsv = true,
                            OpenAfterExport = true,
                            UseDmsIniPath = true,
                            Version = "1.0",
                            SkipFolderBrowser = false,
                            BaseFilename = ReportListFileName,
                            TimestampFormat = DefaultTimeStamp,
                            HtmlUseStyleTemplate = true,
                            HtmlStyleTemplate = DefaultCssTemplate
                        });
                }
                return _defaultSetup;
            }
        }
        /// <summary>
        /// Create a new instance with provided data-configuration.
        /// </summary>
        public DmsReportListExportServiceSetup(DmsReportListExportServiceSetupData configuration)
        {
            // The data object is kept by reference, not copied.
            _serviceSetupData = configuration;
            if (_serviceSetupData == null)
            {
                // With null data this instance shares the default's data object, so later changes
                // through either setup are visible in both.
                _serviceSetupData = DefaultSetup.Configuration as DmsReportListExportServiceSetupData;
            }

            if (_serviceSetupData != null && String.IsNullOrEmpty(_serviceSetupData.Version))
            {
                // Fills in a missing version on the data object itself.
                _serviceSetupData.Version = "1.0";
            }
        }
        #region IDmsReportListExportServiceSetup Members

        /// <summary>
        /// Represents the data-object, which contains the configuration of our component.
        /// </summary>
        public IDmsReportListExportServiceSetupData Configuration
        {
            get
            {
                // Null after Dispose.
                return _serviceSetupData;
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Only drops the reference to the data; afterwards Configuration returns null for this
            // setup.
            _serviceSetupData = null;
        }
        #endregion
    }
}
