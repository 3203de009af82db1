// Stand-in for Microsoft Outlook (interop): a meeting request item.
namespace Microsoft.Office.Interop.Outlook
{
    public class MeetingItem
    {
        public string Subject { get; set; }
    }
}
