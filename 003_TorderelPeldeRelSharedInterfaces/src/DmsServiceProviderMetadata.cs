/*
 * Loads a list of service-provider type descriptions from an XML resource embedded in this
 * assembly, using XmlSerializer. The static loader runs inside a performance recorder scope and
 * records either the outcome or a caught exception through DmsRecorder. Callers get null rather
 * than an exception when loading fails. Each Type element under TypeInfos becomes one
 * DmsServiceProviderTypeInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using OpCodes = Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    [XmlRoot]
    public sealed class DmsServiceProviderMetadata
    {
        /// <summary>
        /// Must match the embedded resource's manifest name exactly; on a mismatch
        /// GetManifestResourceStream returns null and the loader returns null without recording an
        /// error.
        /// </summary>
        private const string MetadataResourceName = "Torderel.PeldeRel.Shared.Interfaces.ServiceProvider.Metadata.DmsServiceProviderMetadata.xml";

        /// <summary>
        /// Returns null when the resource is missing, when the deserialized object is not this
        /// type, or when any exception is thrown; only the thrown case is recorded as an error.
        /// </summary>
        internal static DmsServiceProviderMetadata DeserializeServiceMetadata()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ServiceProviderModule.DeserializeServiceMetadata, "Deserialize"))
            {
                DmsServiceProviderMetadata result = null;
                try
                {
                    Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(MetadataResourceName);
                    if (xmlStream != null)
                    {
                        var serializer = new XmlSerializer(typeof(DmsServiceProviderMetadata));
                        using (var metadataReader = new XmlTextReader(xmlStream))
                        {
                            result = serializer.Deserialize(metadataReader) as DmsServiceProviderMetadata;
                            // Records only OK or <null>, never the content.
                            scope.RecordInformation("serviceMetadata = {0}", (result != null ? "OK" : "<null>"));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is swallowed after it is recorded, so result stays null.
                    DmsRecorder.RecordError(OpCodes.ServiceProviderModule.DeserializeServiceMetadata, ex);
                }

                return result;
            }
        }

        [XmlArray("TypeInfos")]
        [XmlArrayItem(typeof(DmsServiceProviderTypeInfo), ElementName = "Type")]
        public List<DmsServiceProviderTypeInfo> TypeInfos
        {
            // Lazily creates an empty list, so readers never get null; after null is assigned, the
            // next read makes a fresh list.
            get { return _typeInfos ?? (_typeInfos = new List<DmsServiceProviderTypeInfo>()); }
            set { _typeInfos = value; }
        }
        private List<DmsServiceProviderTypeInfo> _typeInfos;
    }

    public sealed class DmsServiceProviderTypeInfo
    {
        [XmlElement]
        public string Key { get; set; }

        [XmlElement]
        public string Argument { get; set; }

        [XmlElement]
        public string Environment { get; set; }

        [XmlElement]
        public string AssemblyName { get; set; }

        [XmlElement]
        public string AssemblyLocation { get; set; }

        [XmlElement]
        public string PlugInName { get; set; }

        [XmlElement]
        public string PlugInType { get; set; }

        [XmlElement]
        public string PlugInLocation { get; set; }

        [XmlElement]
        public bool NukoRequired { get; set; }

        /// <summary>
        /// Not part of the XML, so it is always null right after deserialization.
        /// </summary>
        [XmlIgnore]
        public Type ServiceType { get; set; }
    }
}
