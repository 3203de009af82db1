// Stand-in for the Goal framework: the Office application, with the files it has open and the
// extensions it can load (assemblies beside the host).
using System;
using System.Collections.Generic;
using TORDEREL.Framework.Interop.Office.Goal.Business;
using TORDEREL.Framework.Interop.Office.Goal.ComponentInterface;

namespace TORDEREL.Framework.Interop.Office.Goal.Base
{
    public class Application : IApplication6
    {
        private readonly List<string> openFiles = new List<string>();

        public bool IsRunning { get; private set; }

        public void Connect()
        {
            IsRunning = true;
        }

        public IList<string> OpenFiles
        {
            get { return openFiles; }
        }

        public IDocuments Documents
        {
            get { return new Documents(openFiles); }
        }

        public IExtensions Extensions
        {
            get { return new Extensions(); }
        }
    }
}
