// Stand-in for Microsoft Outlook (interop): a mail. Saved as a .msg file, which here is an XML file holding the headers, the body,
// the user properties and the attachments (base64).
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public class MailItem
    {
        public MailItem()
        {
            Attachments = new Attachments(this);
            UserProperties = new UserProperties(this);
            Recipients = new Recipients();
            CreationTime = DateTime.Now;
            ReceivedTime = CreationTime;
            EntryID = Guid.NewGuid().ToString("N").ToUpperInvariant();
            Saved = true;
        }

        public Application Application { get; internal set; }
        public string MessageClass { get; set; } = "IPM.Note";
        public string Subject { get; set; } = string.Empty;
        public string Body { get; set; } = string.Empty;
        public string To { get; set; } = string.Empty;
        public string CC { get; set; } = string.Empty;
        public string BCC { get; set; } = string.Empty;
        public string SenderName { get; set; } = string.Empty;
        public string Categories { get; set; } = string.Empty;
        public string FlagStatus { get; set; } = "0";
        public string Importance { get; set; } = "1";
        public string EntryID { get; private set; }
        /// <summary>
        /// This stub gives the body length plus the attachment bytes as text; Outlook gives an
        /// integer for the whole stored item.
        /// </summary>
        public string Size { get { return (Body.Length + Attachments.Sum(a => a.Data.Length)).ToString(); } }
        public DateTime CreationTime { get; set; }
        public DateTime ReceivedTime { get; set; }
        public object Parent { get; internal set; }
        public bool Saved { get; set; }
        public bool Deleted { get; private set; }
        public bool Displayed { get; private set; }
        public Attachments Attachments { get; }
        public UserProperties UserProperties { get; }
        public Recipients Recipients { get; }
        /// <summary>The .msg file the item was opened from or last saved to.</summary>
        public string FileName { get; set; }

        public void Save()
        {
            if (FileName != null) { SaveAs(FileName, OlSaveAsType.olMSGUnicode); }
            Saved = true;
        }

        /// <summary>
        /// Type is ignored, so every format yields the same XML file; Outlook writes text, HTML or
        /// MSG as asked.
        /// </summary>
        public void SaveAs(string Path, object Type = null)
        {
            new XElement("mail",
                new XElement("subject", Subject), new XElement("body", Body), new XElement("to", To), new XElement("cc", CC), new XElement("bcc", BCC),
                new XElement("sender", SenderName), new XElement("class", MessageClass), new XElement("entryid", EntryID),
                new XElement("created", CreationTime.ToString("o")),
                UserProperties.Items.Select(p => new XElement("property", new XAttribute("name", p.Name), new XAttribute("type", (int)p.Type), Convert.ToString(p.Value))),
                Attachments.Select(a => new XElement("attachment", new XAttribute("name", a.FileName), new XAttribute("type", (int)a.Type), Convert.ToBase64String(a.Data))))
                .Save(Path);
            FileName = FileName ?? Path;
            Saved = true;
        }

        public void Close(OlInspectorClose SaveMode)
        {
            // olPromptForSave discards changes just like olDiscard here; Outlook asks the user.
            if (SaveMode == OlInspectorClose.olSave) { Save(); }
            if (Application?.Inspector?.CurrentItem == this) { Application.Inspector = null; }
        }

        /// <summary>
        /// Outlook moves a deleted item to the Deleted Items folder; this stub only flags it and
        /// removes its .msg file.
        /// </summary>
        public void Delete()
        {
            Deleted = true;
            if (FileName != null && File.Exists(FileName)) { File.Delete(FileName); }
        }

        /// <summary>
        /// No window opens; only Displayed is set.
        /// </summary>
        public void Display(object Modal = null) { Displayed = true; }

        /// <summary>Reads a .msg file written by SaveAs.</summary>
        public static MailItem Load(string path)
        {
            XElement root = XElement.Load(path);
            var item = new MailItem
            {
                Subject = (string)root.Element("subject") ?? string.Empty,
                Body = (string)root.Element("body") ?? string.Empty,
                To = (string)root.Element("to") ?? string.Empty,
                CC = (string)root.Element("cc") ?? string.Empty,
                BCC = (string)root.Element("bcc") ?? string.Empty,
                SenderName = (string)root.Element("sender") ?? string.Empty,
                MessageClass = (string)root.Element("class") ?? "IPM.Note",
                FileName = System.IO.Path.GetFullPath(path),
            };
            item.EntryID = (string)root.Element("entryid") ?? item.EntryID;
            if (root.Element("created") != null) { item.CreationTime = DateTime.Parse((string)root.Element("created"), null, System.Globalization.DateTimeStyles.RoundtripKind); }
            foreach (string to in item.To.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) { item.Recipients.Add(to.Trim()); }
            foreach (XElement p in root.Elements("property"))
            {
                UserProperty property = item.UserProperties.Add((string)p.Attribute("name"), (OlUserPropertyType)(int)p.Attribute("type"));
                property.Value = p.Value;
            }
            foreach (XElement a in root.Elements("attachment"))
            {
                item.Attachments.AddData((string)a.Attribute("name"), (OlAttachmentType)(int)a.Attribute("type"), Convert.FromBase64String(a.Value));
            }
            item.Saved = true;
            return item;
        }
    }
}
