/*
 * The office-integration settings file DMSClassicOISettings.xml (XmlSerializer): the Office
 * components and the parameters of the infrastructure, the use cases, Outlook and diagnostics.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    using System.Collections.Generic;

    /// <summary>
    /// Forms the root of the settings; the constructor fills every section with a fresh instance,
    /// so a new OiSettings has no null section and an empty component list. When the file omits a
    /// section, XmlSerializer keeps the instance the constructor created.
    /// </summary>
    public class OiSettings
    {
        public OiSettings()
        {
            OfficeComponents = new List<OfficeComponent>();
            InfrastructureSettings = new OiInfrastructureSettings();
            UseCaseParameter = new OiUseCaseParameter();
            OutlookSettings = new OiOutlookSettings();
            DiagnosticsSettings = new OiDiagnosticsSettings();
        }

        public List<OfficeComponent> OfficeComponents { get; set; }

        public OiInfrastructureSettings InfrastructureSettings { get; set; }

        public OiUseCaseParameter UseCaseParameter { get; set; }

        public OiOutlookSettings OutlookSettings { get; set; }

        public OiDiagnosticsSettings DiagnosticsSettings { get; set; }
    }

    public class OfficeComponent
    {
        /// <summary>
        /// Holds the OiApplication value, not a display name; GetApplicationName turns it into one.
        /// </summary>
        public OiApplication ApplicationName { get; set; }

        public bool Active { get; set; }
    }

    /// <summary>
    /// All numbers start at 0 in a new instance, as none of these classes sets defaults.
    /// </summary>
    public class OiInfrastructureSettings
    {
        public bool CloseApplicationWithLastDocument { get; set; }

        public int ApplicationQuitDelay { get; set; }

        public int DelayForFileDelete { get; set; }

        public int RepeatCountForFileDelete { get; set; }
    }

    public class OiUseCaseParameter
    {
        public int SaveDelayBeforeRetry { get; set; }

        public int MaxSaveDelayDuration { get; set; }

        public bool UseExistingFileExtension { get; set; }

        public bool UseSaveAsWithFileFormat { get; set; }
    }

    public class OiOutlookSettings
    {
        public string SaveFormat { get; set; }

        public int AttachmentPathDeleteRepeatCount { get; set; }

        public int AttachmentPathDeleteTimeout { get; set; }
    }

    public class OiDiagnosticsSettings
    {
        /// <summary>
        /// Switches on the metadata window of OiDocumentMetadataVisualizer; a new instance starts
        /// with false.
        /// </summary>
        public bool ShowDocumentMetadata { get; set; }
    }
}
