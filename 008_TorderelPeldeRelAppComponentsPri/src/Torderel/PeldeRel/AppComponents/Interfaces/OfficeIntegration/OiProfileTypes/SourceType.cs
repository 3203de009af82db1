/*
 * Where a mapped mask field takes its value from: a document property, a document field, a
 * constant, or the document itself.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    public enum SourceType
    {
        Document,
        Property,
        Field,
        Const
    }
}
