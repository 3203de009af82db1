// Stand-in for Microsoft Outlook (interop): the user properties of a mail, 1-based.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public class UserProperties : IEnumerable
    {
        private readonly MailItem _mail;
        internal readonly List<UserProperty> Items = new List<UserProperty>();

        internal UserProperties(MailItem mail) { _mail = mail; }

        public int Count { get { return Items.Count; } }
        public UserProperty this[object Index] { get { return Index is string name ? Find(name) : Items[Convert.ToInt32(Index) - 1]; } }

        /// <summary>
        /// AddToFolderFields and DisplayFormat are ignored, so no folder field is made; Outlook
        /// adds the property to the folder by default.
        /// </summary>
        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
        {
            var property = new UserProperty(_mail) { Name = Name, Type = Type };
            Items.Add(property);
            _mail.Saved = false;
            return property;
        }

        public UserProperty Find(string Name, object Custom = null)
        {
            return Items.FirstOrDefault(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase));
        }

        public void Remove(int Index)
        {
            Items.RemoveAt(Index - 1);
            _mail.Saved = false;
        }

        public IEnumerator GetEnumerator() { return Items.ToArray().GetEnumerator(); }
    }
}
