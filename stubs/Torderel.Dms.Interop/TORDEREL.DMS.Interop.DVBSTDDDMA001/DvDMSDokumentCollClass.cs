// Stand-in for the classic DMS COM server: the creatable class of IDvDMSDokumentColl.
using System;
using System.Collections.Generic;

namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public class DvDMSDokumentCollClass : IDvDMSDokumentColl
    {
        private readonly List<IDvDMSDokument> documents = new List<IDvDMSDokument>();

        public int Count
        {
            get { return documents.Count; }
        }

        public IDvDMSDokument Item(int index)
        {
            if (index < 1 || index > documents.Count)
                throw new ArgumentOutOfRangeException("index");
            return documents[index - 1];
        }

        /// <summary>Registers a serial-letter document for filing.</summary>
        public void RegSB_Dokument(DvDMSDokument document)
        {
            if (document == null)
                throw new ArgumentNullException("document");
            documents.Add(document);
        }
    }
}
