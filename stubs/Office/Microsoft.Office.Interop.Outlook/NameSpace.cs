// Stand-in for Microsoft Outlook (interop): the MAPI namespace: default folders and opening a saved .msg file.
namespace Microsoft.Office.Interop.Outlook
{
    public class NameSpace
    {
        private readonly Application _application;
        private readonly MAPIFolder _root;

        internal NameSpace(Application application)
        {
            _application = application;
            _root = new MAPIFolder("Mailbox", null);
            Inbox = new MAPIFolder("Inbox", _root);
            SentMail = new MAPIFolder("Sent Items", _root);
        }

        internal MAPIFolder Inbox { get; }
        internal MAPIFolder SentMail { get; }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            // Every folder type but sent items gives the inbox here; Outlook gives the folder
            // asked for.
            return FolderType == OlDefaultFolders.olFolderSentMail ? SentMail : Inbox;
        }

        public object OpenSharedItem(string Path)
        {
            MailItem item = MailItem.Load(Path);
            item.Application = _application;
            item.Parent = Inbox;
            return item;
        }
    }
}
