/*
 * One DMS property as it is written into an Office document: its DMS field, the name it has in
 * the document and its value.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public class OiDocumentProperty
    {
        public string DmsPropertyName { get; set; }

        public string OfficePropertyName { get; set; }

        public string PropertyValue { get; set; }
    }
}
