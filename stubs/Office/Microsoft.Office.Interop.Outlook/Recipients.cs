// Stand-in for Microsoft Outlook (interop): the recipients of a mail.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    public class Recipients : IEnumerable
    {
        private readonly List<Recipient> _recipients = new List<Recipient>();

        public int Count { get { return _recipients.Count; } }

        /// <summary>
        /// Add leaves the mail's To unchanged, unlike Outlook.
        /// </summary>
        public Recipient Add(string Name)
        {
            var recipient = new Recipient { Name = Name };
            _recipients.Add(recipient);
            return recipient;
        }

        public IEnumerator GetEnumerator() { return _recipients.GetEnumerator(); }
    }
}
