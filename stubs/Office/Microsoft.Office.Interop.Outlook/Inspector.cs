// Stand-in for Microsoft Outlook (interop): a window showing one item.
namespace Microsoft.Office.Interop.Outlook
{
    public class Inspector
    {
        public Inspector(object currentItem) { CurrentItem = currentItem; }

        public object CurrentItem { get; }
    }
}
