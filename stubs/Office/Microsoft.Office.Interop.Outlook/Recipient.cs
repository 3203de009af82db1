// Stand-in for Microsoft Outlook (interop): one recipient.
namespace Microsoft.Office.Interop.Outlook
{
    public class Recipient
    {
        public string Name { get; set; }
    }
}
