// Stand-in for Microsoft Outlook (interop): the attachments of a mail; Add copies a real file into the mail.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public class Attachments : IEnumerable<Attachment>
    {
        private readonly MailItem _mail;
        private readonly List<Attachment> _attachments = new List<Attachment>();

        internal Attachments(MailItem mail) { _mail = mail; }

        public int Count { get { return _attachments.Count; } }

        /// <summary>
        /// Source must be a file path here, and Position is ignored; Outlook also accepts an
        /// Outlook item.
        /// </summary>
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            string path = (string)Source;
            Attachment attachment = AddData(Path.GetFileName(path), Type is OlAttachmentType t ? t : OlAttachmentType.olByValue, File.ReadAllBytes(path));
            attachment.DisplayName = (DisplayName as string) ?? attachment.FileName;
            _mail.Saved = false;
            return attachment;
        }

        internal Attachment AddData(string fileName, OlAttachmentType type, byte[] data)
        {
            var attachment = new Attachment { FileName = fileName, DisplayName = fileName, Type = type, Data = data };
            _attachments.Add(attachment);
            return attachment;
        }

        public IEnumerator<Attachment> GetEnumerator() { return _attachments.ToArray().AsEnumerable().GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
