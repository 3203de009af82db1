// Stand-in for the Goal framework: a mass letter, its metadata and its merged letters.
using TORDEREL.Framework.Interop.Office.Goal.Common;

namespace TORDEREL.Framework.Interop.Office.Goal.Business
{
    public interface IMassLetter
    {
        IMetaData MetaData { get; }
        int DocumentCount { get; }
        IDocumentInfo this[int index] { get; }
        string RootDirectory { get; set; }
    }
}
