/*
 * The lawyer program's XML file that comes with a document it hands to Word:
 * <Dokumente><Dokument Aktennummer="..." .../></Dokumente>. Every attribute of the document
 * element becomes an Office document property of the same name.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;
    using AppComponents.Interfaces.OfficeIntegration;

    /// <summary>
    /// The serializer binds only a root element named Dokumente to this class; a file with any
    /// other root name makes Deserialize throw, not return an empty object.
    /// </summary>
    [XmlRoot("Dokumente")]
    public class LawyerDocumentProperties
    {
        /// <summary>
        /// Stays null when the file has no Dokument element; AsOfficeDocumentProperties and
        /// CaseFileNumber both handle that without throwing.
        /// </summary>
        [XmlElement("Dokument")]
        public LawyerDocument Document { get; set; }

        public static LawyerDocumentProperties Deserialize(string xmlFileName)
        {
            // XmlResolver is null, so the reader resolves no external entities or DTDs named in
            // the file; the using block closes the file also when deserialization throws.
            using (var reader = XmlReader.Create(xmlFileName, new XmlReaderSettings { XmlResolver = null }))
            {
                return new XmlSerializer(typeof(LawyerDocumentProperties)).Deserialize(reader) as LawyerDocumentProperties;
            }
        }

        public static IReadOnlyDictionary<string, OiDocumentProperty> AsOfficeDocumentProperties(LawyerDocument document)
        {
            // Keys ignore case, so attributes named aktennummer and Aktennummer share one entry
            // and the later one in attribute order wins through the indexer.
            var properties = new Dictionary<string, OiDocumentProperty>(StringComparer.OrdinalIgnoreCase);
            // A null document and a document whose Attributes array is null both yield an empty
            // dictionary.
            foreach (XmlAttribute attribute in document?.Attributes ?? new XmlAttribute[0])
            {
                properties[attribute.LocalName] = new OiDocumentProperty { DmsPropertyName = attribute.LocalName, PropertyValue = attribute.Value };
            }
            return properties;
        }
    }

    public class LawyerDocument
    {
        [XmlAnyAttribute]
        public XmlAttribute[] Attributes { get; set; }

        [XmlIgnore]
        public string CaseFileNumber
        {
            // Matches on the local name, ignoring prefix and case; returns null when there are no
            // attributes or none is named Aktennummer.
            get { return Attributes?.FirstOrDefault(a => string.Equals(a.LocalName, "Aktennummer", StringComparison.OrdinalIgnoreCase))?.Value; }
        }
    }
}
