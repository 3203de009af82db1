// Stand-in for Microsoft Outlook (interop): the ItemAdd event.
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ItemsEvents_ItemAddEventHandler(object Item);
}
