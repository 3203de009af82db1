// Stand-in for the classic DMS COM server: a DMS document: its index data, file (Pfad) and
// filing parameters; Provide gives the file of the filed document.
namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public interface IDvDMSDokument
    {
        string ObjektNummer { get; set; }
        string ST_SynchrWA { get; set; }
        string Serienbrief_ID { get; set; }
        string VorlagenId { get; set; }
        string UniqueDokID { get; set; }
        string Anwendung { get; set; }
        string Extensions { get; set; }
        string Pfad { get; set; }
        string Attribut { get; set; }
        string AN_Name { get; set; }
        string AN_Personalnummer { get; set; }
        string Auswertung_Bez { get; set; }
        string Auswertung_Nr { get; set; }
        string DokumentAenderungsStatus { get; set; }
        string Handakte { get; set; }
        string Auftrag { get; set; }
        string Jahr { get; set; }
        string Monat { get; set; }
        string Vorlage { get; set; }
        string Vorlagentyp { get; set; }
        string Dokumentbeschreibung { get; set; }
        string Stichworte { get; set; }
        string Postausgang { get; set; }
        int AbsenderId { get; set; }
        IDvDMSFuBParameter DMSFuBParameter { get; }
        string Provide();
        void SetCustomProperty(string name, string value);
    }
}
