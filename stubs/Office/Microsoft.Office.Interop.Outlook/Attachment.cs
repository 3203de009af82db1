// Stand-in for Microsoft Outlook (interop): one attachment, its bytes held in the mail.
using System.IO;

namespace Microsoft.Office.Interop.Outlook
{
    public class Attachment
    {
        public string FileName { get; set; }
        public string DisplayName { get; set; }
        public string PathName { get { return string.Empty; } }
        public OlAttachmentType Type { get; set; }
        internal byte[] Data { get; set; }

        public void SaveAsFile(string Path) { File.WriteAllBytes(Path, Data); }
    }
}
