// Stand-in for Microsoft PowerPoint (interop): the open presentations; Open reads a real file.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Presentations : IEnumerable
    {
        private readonly Application _application;
        private readonly List<Presentation> _presentations = new List<Presentation>();

        internal Presentations(Application application) { _application = application; }

        public int Count { get { return _presentations.Count; } }
        internal Presentation Active { get; set; }

        /// <summary>
        /// Untitled and WithWindow are ignored here; PowerPoint opens an untitled copy when
        /// Untitled is msoTrue.
        /// </summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            string fullName = DocumentStore.FullName(FileName);
            Presentation presentation = _presentations.FirstOrDefault(p => string.Equals(p.FullName, fullName, System.StringComparison.OrdinalIgnoreCase));
            if (presentation == null)
            {
                if (!File.Exists(fullName)) { throw new FileNotFoundException("PowerPoint cannot find the file", fullName); }
                presentation = new Presentation(_application, fullName, ReadOnly);
                _presentations.Add(presentation);
                Active = presentation;
                _application.RaisePresentationOpen(presentation);
            }
            Active = presentation;
            return presentation;
        }

        public IEnumerator GetEnumerator() { return _presentations.ToList().GetEnumerator(); }

        internal void Remove(Presentation presentation)
        {
            _presentations.Remove(presentation);
            if (Active == presentation) { Active = _presentations.LastOrDefault(); }
        }
    }
}
