// Stand-in for the Goal framework: the open documents of the application; each read gives a new
// document object for the open file at that position.
using System.Collections.Generic;

namespace TORDEREL.Framework.Interop.Office.Goal.Business
{
    public class Documents : IDocuments
    {
        private readonly IList<string> openFiles;

        public Documents(IList<string> openFiles)
        {
            this.openFiles = openFiles;
        }

        public int Count
        {
            get { return openFiles.Count; }
        }

        public IDocument this[int index]
        {
            get { return new Document(openFiles, openFiles[index]); }
        }
    }
}
