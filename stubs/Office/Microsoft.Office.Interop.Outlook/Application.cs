// Stand-in for Microsoft Outlook (interop): the Outlook application: its MAPI namespace with an inbox and a sent-items folder, the
// active explorer (a folder view with its selection) and the active inspector (an open item).
namespace Microsoft.Office.Interop.Outlook
{
    public class Application
    {
        private readonly NameSpace _session;

        public Application()
        {
            _session = new NameSpace(this);
            Explorer = new Explorer();
        }

        public string Name { get { return "Outlook"; } }
        public string Version { get { return "16.0"; } }
        public NameSpace Session { get { return _session; } }
        /// <summary>The explorer window the host shows; its selection is what the user marked.</summary>
        public Explorer Explorer { get; }
        /// <summary>The item open in an inspector window, or null.</summary>
        public Inspector Inspector { get; set; }

        public NameSpace GetNamespace(string Type) { return _session; }
        public Explorer ActiveExplorer() { return Explorer; }
        public Inspector ActiveInspector() { return Inspector; }
    }
}
