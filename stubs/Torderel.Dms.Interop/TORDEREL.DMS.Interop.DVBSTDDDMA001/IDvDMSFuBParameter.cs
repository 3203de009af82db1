// Stand-in for the classic DMS COM server: the filing parameters of a DMS document (order,
// periods, business, document kind, receiver group and receiver, tax kind, object).
namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public interface IDvDMSFuBParameter
    {
        string Auftragsjahr { get; set; }
        string AktVJ { get; set; }
        string AktVM { get; set; }
        string IDVSAuftrBez { get; set; }
        string BtriebBez { get; set; }
        string BtriebNr { get; set; }
        string DokumentArt_Bez { get; set; }
        string DokumentArt_Nr { get; set; }
        string EmpfGrNummer { get; set; }
        string EmpfNr { get; set; }
        string EmpfBez { get; set; }
        string Getraenlken { get; set; }
        string Mandantentyp { get; set; }
        string Steuerart_Bezeichnung { get; set; }
        string Steuerart_Kennung { get; set; }
        string VVOBJBez { get; set; }
        string VVOBJNr { get; set; }
    }
}
