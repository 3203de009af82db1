// Stand-in for the ProDiag diagnostics shell: its message list. Entries keep their key, arguments
// and source; the advanced mode is switched in the shell window; Changed tells the shell window to show the list again.
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.ProDiag.PlugInInterfaces;

namespace Torderel.ProDiag.Shell
{
    public class ProDiagShellManager : IProDiagShellManager
    {
        private readonly List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();

        public event EventHandler Changed;

        public bool IsAdvancedMode { get; set; }

        public IList<string> Messages
        {
            get { return entries.Select(e => e.Value).ToList(); }
        }

        public void AddListMessageEntry(string messageKey, object[] arguments, string source)
        {
            var text = messageKey.Substring(messageKey.LastIndexOf('.') + 1) + ": " + string.Join(", ", arguments ?? new object[0]) + " (" + source + ")";
            entries.Add(new KeyValuePair<string, string>(messageKey, text));
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void RemoveMessageEntry(string messageKey)
        {
            entries.RemoveAll(e => e.Key == messageKey);
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
