/*
 * What IDmsDocumentAccess.GetSubDocumentInfoFromRootDocument hands back about one sub document of
 * a root document. No caller reads a member of it yet.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    public class SubDocumentInfo
    {
    }
}
