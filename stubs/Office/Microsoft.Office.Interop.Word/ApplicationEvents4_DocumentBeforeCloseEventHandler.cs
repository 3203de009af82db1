// Stand-in for Microsoft Word (interop): the DocumentBeforeClose event.
namespace Microsoft.Office.Interop.Word
{
    public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);
}
