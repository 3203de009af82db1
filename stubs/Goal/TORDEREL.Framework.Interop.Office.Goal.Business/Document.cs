// Stand-in for the Goal framework: a document open in the application. Its file is on disk as
// merged, so closing it (saved or not) only takes it off the application's open files.
using System.Collections.Generic;
using TORDEREL.Framework.Interop.Office.Goal.Common;

namespace TORDEREL.Framework.Interop.Office.Goal.Business
{
    public class Document : IDocument
    {
        private readonly IList<string> openFiles;

        public Document(IList<string> openFiles, string fullname)
        {
            this.openFiles = openFiles;
            Fullname = fullname;
        }

        public string Fullname { get; private set; }

        public void Close(CloseOptions options)
        {
            openFiles.Remove(Fullname);
        }

        public void Dispose()
        {
        }
    }
}
