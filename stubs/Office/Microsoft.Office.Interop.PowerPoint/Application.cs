// Stand-in for Microsoft PowerPoint (interop): the PowerPoint application with its open presentations and presentation events.
namespace Microsoft.Office.Interop.PowerPoint
{
    public class Application
    {
        public Application() { Presentations = new Presentations(this); }

        public string Name { get { return "Microsoft PowerPoint"; } }
        public string Version { get { return "16.0"; } }
        public string Caption { get; set; } = "Microsoft PowerPoint";
        /// <summary>
        /// This is the running program's base folder, not PowerPoint's install folder.
        /// </summary>
        public string Path { get { return System.AppDomain.CurrentDomain.BaseDirectory; } }
        public Presentations Presentations { get; }
        public Presentation ActivePresentation { get { return Presentations.Active; } }
        public bool Quitted { get; private set; }
        // The stand-in has no window of its own, so its window handle is 0.
        public int HWND { get { return 0; } }

        public event EApplication_PresentationOpenEventHandler PresentationOpen;
        public event EApplication_PresentationCloseEventHandler PresentationClose;
        public event EApplication_PresentationBeforeSaveEventHandler PresentationBeforeSave;

        /// <summary>
        /// Quit only sets Quitted; PowerPoint would close its presentations and exit.
        /// </summary>
        public void Quit() { Quitted = true; }

        internal void RaisePresentationOpen(Presentation presentation) { PresentationOpen?.Invoke(presentation); }
        internal void RaisePresentationClose(Presentation presentation) { PresentationClose?.Invoke(presentation); }

        internal bool RaisePresentationBeforeSave(Presentation presentation)
        {
            bool cancel = false;
            PresentationBeforeSave?.Invoke(presentation, ref cancel);
            return cancel;
        }
    }
}
