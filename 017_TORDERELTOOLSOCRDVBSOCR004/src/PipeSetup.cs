/*
 * Maps an XML settings section onto a plain object holding two configuration strings. The
 * attribute names PipeSetupXml as the serialized form, and the constructor that takes an object
 * casts its argument to that type and copies both strings across.
 */
using System;
using PeldeRel.Ocr.Interface;
using Torderel.Framework.ConfigurationModel;
using System.Xml.Serialization;

namespace TORDEREL.TOOLS.OCR.DVBSOCR004
{
    /// <summary>
    /// Setting of the ocr process.
    /// </summary>
    [ConfigurationSerializable(typeof(PipeSetupXml))]
    public sealed class PipeSetup
    {
        /// <summary>
        /// Client configuration.
        /// </summary>
        public string ClientConfig { get; set; }

        /// <summary>
        /// Server configuration.
        /// </summary>
        public string ServerConfig { get; set; }

        public PipeSetup() { }

        public PipeSetup(object data)
        {
            // If data is not a PipeSetupXml, the cast yields null and LoadSetup throws a
            // NullReferenceException when it reads the properties.
            LoadSetup(data as PipeSetupXml);
        }

        /// <summary>
        /// Set properties
        /// </summary>
        private void LoadSetup(PipeSetupXml setupXml)
        {
            ClientConfig = setupXml.ClientConfig;
            ServerConfig = setupXml.ServerConfig;
        }
    }

    [Serializable]
    [XmlSerializerAssembly]
    [XmlRoot("pipeSetup", Namespace = "http://xml.example/Dms/Ocr/PipeSetup/v01")]
    public sealed class PipeSetupXml
    {
        /// <summary>
        /// These element names and the root namespace must match the stored XML exactly, or the
        /// values will not be read.
        /// </summary>
        [XmlElement("clientConfig")]
        public string ClientConfig { get; set; }

        [XmlElement("serverConfig")]
        public string ServerConfig { get; set; }
    }
}
