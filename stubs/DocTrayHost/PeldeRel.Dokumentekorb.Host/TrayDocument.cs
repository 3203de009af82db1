// Stand-in for the document-tray host: a tray document made from a file a person names. Its index
// data is kept beside the file (<file>.index.xml), its analyser data is read from
// <file>.analyser.xml and its ZUGFeRD result from <file>.zugferd.xml when those files exist.
using System;
using System.IO;
using PeldeRel.Dokumentekorb.Public;

namespace PeldeRel.Dokumentekorb.Host
{
    internal sealed class TrayDocument : ITrayDocument
    {
        private readonly string path;

        public TrayDocument(string path)
        {
            this.path = Path.GetFullPath(path);
            Guid = System.Guid.NewGuid();
        }

        public Guid? Guid { get; set; }

        public string Id
        {
            get { return Guid.ToString(); }
        }

        public string Name
        {
            get { return Path.GetFileName(path); }
        }

        public string Description
        {
            get { return Path.GetFileNameWithoutExtension(path); }
        }

        public int PageCount
        {
            get { return 1; }
        }

        public bool IsContentDirty
        {
            get { return false; }
        }

        public string IndexData
        {
            get { return File.Exists(path + ".index.xml") ? File.ReadAllText(path + ".index.xml") : null; }
            set
            {
                if (value == null)
                    File.Delete(path + ".index.xml");
                else
                    File.WriteAllText(path + ".index.xml", value);
            }
        }

        public string AnalyzerData
        {
            get { return File.Exists(path + ".analyser.xml") ? File.ReadAllText(path + ".analyser.xml") : null; }
        }

        public string Application
        {
            get { return Path.GetExtension(path); }
        }

        // The tray's ZUGFeRD check result is read from <file>.zugferd.xml when that file exists.
        public ZugferdStatus ZugferdStatus
        {
            get { return File.Exists(path + ".zugferd.xml") ? ZugferdStatus.Ok : ZugferdStatus.None; }
        }

        public string ZugferdResult
        {
            get { return File.Exists(path + ".zugferd.xml") ? File.ReadAllText(path + ".zugferd.xml") : null; }
        }

        public ITrayContainer Container
        {
            get { return null; }
        }

        public ITrayCachedFile GetCachedFile()
        {
            return new TrayCachedFile(path);
        }

        public bool IsSameDocumentOrContainer(ITrayDocument other)
        {
            return other != null && other.Guid == Guid;
        }

        public bool HasNewAnalyserData(ITrayDocument previous)
        {
            return !IsSameDocumentOrContainer(previous) && AnalyzerData != null;
        }
    }
}
