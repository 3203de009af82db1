/*
 * The kind of an Office file, told by its extension.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public enum BaseDocumentType
    {
        Unknown,
        Document,
        Spreadsheet,
        Presentation,
        Template
    }
}
