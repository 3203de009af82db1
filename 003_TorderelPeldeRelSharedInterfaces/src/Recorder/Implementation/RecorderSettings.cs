/*
 * Holds the enabled recorder reasons as strings and moves them to and from an XML file with root
 * element Settings in the user's application data folder. Deserialize returns null when the file
 * is missing or any step fails, and Serialize swallows every error, so neither throws to callers.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    [XmlRoot("Settings")]
    public sealed class RecorderSettings
    {
        private const String MyConfigPath = @"TORDEREL\KONFIG\K0005199";
        private const String Filename = "DmsClassicRecorderSettings.xml";

        private List<String> _enabledReasons;

        [XmlArray("EnabledReasons")]
        [XmlArrayItem("Reason")]
        public List<String> EnabledReasons
        {
            // Never returns null, so a file without an EnabledReasons element gives an empty list.
            get
            {
                if (_enabledReasons == null)
                {
                    _enabledReasons = new List<String>();
                }

                return _enabledReasons;
            }

            set
            {
                _enabledReasons = value;
            }
        }

        #region Deserializing

        /// <summary>
        /// Has the helper delete any existing file first, then writes indented XML in the system
        /// default encoding.
        /// </summary>
        internal static void Serialize(RecorderSettings settings)
        {
            try
            {
                using (var writer = new XmlTextWriter(GetFullQualifiedSettingsFileName(true), Encoding.Default))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.Indentation = 4;

                    var serializer = new XmlSerializer(typeof(RecorderSettings));
                    serializer.Serialize(writer, settings);
                }
            }
            catch
            {
            }
        }

        internal static RecorderSettings Deserialize()
        {
            RecorderSettings settings = null;

            try
            {
                String settingsFilename = GetFullQualifiedSettingsFileName(false);
                if (File.Exists(settingsFilename))
                {
                    using (var reader = new XmlTextReader(settingsFilename))
                    {
                        // A file containing a DTD makes the reader throw, and the catch turns that
                        // into a null result.
                        reader.DtdProcessing = DtdProcessing.Prohibit;
                        var serializer = new XmlSerializer(typeof(RecorderSettings));
                        settings = serializer.Deserialize(reader) as RecorderSettings;
                    }
                }
            }
            catch
            {
            }

            return settings;
        }

        #endregion

        #region Private helper methods

        /// <summary>
        /// Joins ApplicationData, MyConfigPath and Filename, and creates the folder even when only
        /// reading. When shouldDeleteIfExists is true, an existing file is removed before the path
        /// is returned.
        /// </summary>
        private static String GetFullQualifiedSettingsFileName(Boolean shouldDeleteIfExists)
        {
            String appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            appDataFolderPath = Path.Combine(appDataFolderPath, MyConfigPath);
            if (!Directory.Exists(appDataFolderPath))
            {
                Directory.CreateDirectory(appDataFolderPath);
            }

            String filename = Path.Combine(appDataFolderPath, Filename);
            if (File.Exists(filename))
            {
                if (shouldDeleteIfExists)
                {
                    File.Delete(filename);
                }
            }

            return filename;
        }

        #endregion
    }
}
