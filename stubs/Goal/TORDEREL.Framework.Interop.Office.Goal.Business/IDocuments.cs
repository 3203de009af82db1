// Stand-in for the Goal framework: the documents open in the Office application.
namespace TORDEREL.Framework.Interop.Office.Goal.Business
{
    public interface IDocuments
    {
        int Count { get; }
        IDocument this[int index] { get; }
    }
}
