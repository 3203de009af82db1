// Stand-in for the Goal framework: one merged letter of a mass letter: its file, template and
// metadata.
using TORDEREL.Framework.Interop.Office.Goal.Common;

namespace TORDEREL.Framework.Interop.Office.Goal.Business
{
    public interface IDocumentInfo
    {
        IMetaData MetaData { get; }
        string Fullname { get; set; }
        string TemplateFullname { get; }
    }
}
