// Stand-in for Microsoft Outlook (interop): the OlDefaultFolders enumeration (only the members used).
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderSentMail = 5,
        olFolderInbox = 6,
    }
}
