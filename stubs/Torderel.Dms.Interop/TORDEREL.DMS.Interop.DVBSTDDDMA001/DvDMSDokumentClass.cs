// Stand-in for the classic DMS COM server: a DMS document. Once filed it knows its archive
// document (ArchiveUid), whose file Provide gives.
using System.Collections.Generic;
using System.IO;

namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public class DvDMSDokumentClass : DvDMSDokument
    {
        public string ObjektNummer { get; set; }
        public string ST_SynchrWA { get; set; }
        public string Serienbrief_ID { get; set; }
        public string VorlagenId { get; set; }
        public string UniqueDokID { get; set; }
        public string Anwendung { get; set; }
        public string Extensions { get; set; }
        public string Pfad { get; set; }
        public string Attribut { get; set; }
        public string AN_Name { get; set; }
        public string AN_Personalnummer { get; set; }
        public string Auswertung_Bez { get; set; }
        public string Auswertung_Nr { get; set; }
        public string DokumentAenderungsStatus { get; set; }
        public string Handakte { get; set; }
        public string Auftrag { get; set; }
        public string Jahr { get; set; }
        public string Monat { get; set; }
        public string Vorlage { get; set; }
        public string Vorlagentyp { get; set; }
        public string Dokumentbeschreibung { get; set; }
        public string Stichworte { get; set; }
        public string Postausgang { get; set; }
        public int AbsenderId { get; set; }

        public IDvDMSFuBParameter DMSFuBParameter { get; } = new DvDMSFuBParameterClass();

        public IDictionary<string, string> CustomProperties { get; } = new Dictionary<string, string>();

        /// <summary>The UID of the archive document this document was filed as; null before.</summary>
        public string ArchiveUid { get; set; }

        public void SetCustomProperty(string name, string value)
        {
            CustomProperties[name] = value;
        }

        public string Provide()
        {
            if (ArchiveUid == null)
                return string.Empty;
            var archived = new global::Saperion.Document();
            archived.Load(ArchiveUid);
            return File.Exists(archived.FileFullName) ? archived.FileFullName : string.Empty;
        }
    }
}
