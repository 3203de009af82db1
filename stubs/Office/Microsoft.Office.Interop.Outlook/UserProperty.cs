// Stand-in for Microsoft Outlook (interop): one user property.
namespace Microsoft.Office.Interop.Outlook
{
    public class UserProperty
    {
        private readonly MailItem _mail;
        private object _value;

        internal UserProperty(MailItem mail) { _mail = mail; }

        /// <summary>
        /// Outlook makes Name and Type read-only.
        /// </summary>
        public string Name { get; set; }
        public OlUserPropertyType Type { get; set; }
        public object Value { get { return _value; } set { _value = value; _mail.Saved = false; } }
    }
}
