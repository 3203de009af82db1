/*
 * The kind of an Office file, told by its extension. Document and Template carry the values that the
 * application adapters read (ApplicationAdapterBase.DocumentType 1, TemplateType 2).
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public enum BaseDocumentType
    {
        Unknown,
        Document,
        Template,
        Spreadsheet,
        Presentation
    }
}
