// Stand-in for Microsoft Outlook (interop): a delivery report item.
namespace Microsoft.Office.Interop.Outlook
{
    public class ReportItem
    {
        public string Subject { get; set; }
    }
}
