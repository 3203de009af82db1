// Stand-in for Microsoft Outlook (interop): a folder view; its selection holds the items the user marked.
namespace Microsoft.Office.Interop.Outlook
{
    public class Explorer
    {
        public Explorer() { Selection = new Selection(); }

        public Selection Selection { get; }
    }
}
