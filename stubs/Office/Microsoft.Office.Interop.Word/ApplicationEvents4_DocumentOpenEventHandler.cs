// Stand-in for Microsoft Word (interop): the DocumentOpen event.
namespace Microsoft.Office.Interop.Word
{
    public delegate void ApplicationEvents4_DocumentOpenEventHandler(Document Doc);
}
