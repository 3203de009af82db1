/*
 * Holds XML-serialized options for exporting report lists under an ExportService root element.
 * BaseFilename falls back to a default name when empty, and it is sanitized on every read so the
 * result can serve as a file name.
 */
using System.Xml.Serialization;

namespace Torderel.PeldeRel.AppComponents.Business.Microparts 
{
	[XmlSerializerAssembly]
    [XmlRoot("ExportService"), System.Serializable]
    public sealed class DmsReportListExportServiceSetupData : IDmsReportListExportServiceSetupData
    {
        [XmlAttribute]
        public string Version { get; set; }
        
        [XmlElement]
        public bool OpenAfterExport { get; set; }
        
        [XmlElement]
        public bool ExportToCsv { get; set; }
        
        [XmlElement]
        public bool UseDmsIniPath { get; set; }

        [XmlElement]
        public bool SkipFolderBrowser { get; set; }
        
        private string _baseFileName;

        [XmlElement]
        public string BaseFilename
        {
	        get
	        {
		        // A null or empty stored name is replaced by the default on read, so the getter
		        // never returns an empty string.
		        if (string.IsNullOrEmpty(_baseFileName))
		        {
			        _baseFileName = "ReportListData";
		        }

		        GuardValidFileName();
		        return _baseFileName;
	        }
	        set
	        {
		        _baseFileName = value;
	        }
        }

        [XmlElement]
        public string TimestampFormat { get; set; }

        [XmlElement]
        public bool HtmlAutoOpen { get; set; }

        [XmlElement]
        public bool HtmlUseStyleTemplate { get; set; }

        [XmlElement]
        public string HtmlStyleTemplate { get; set; }

        /// <summary>
        /// Replaces every character the platform forbids in file names with an underscore and keeps
        /// the length, so "Q1/2024" becomes "Q1_2024". The setter stores raw input, so this cleanup
        /// happens only when the getter runs.
        /// </summary>
        private void GuardValidFileName()
        {
	        if (!string.IsNullOrEmpty(_baseFileName))
	        {
		        // make the name a valid filename
		        var invalidFileNames = System.IO.Path.GetInvalidFileNameChars();

		        var validFilename = _baseFileName.ToCharArray();

		        var index = 0;
		        foreach (char invChar in _baseFileName)
		        {
			        if (System.Array.IndexOf(invalidFileNames, invChar) > -1)
			        {
				        validFilename[index] = '_';
			        }
			        index++;
		        }

		        _baseFileName = new string(validFilename);
	        }
        }
    }
}
