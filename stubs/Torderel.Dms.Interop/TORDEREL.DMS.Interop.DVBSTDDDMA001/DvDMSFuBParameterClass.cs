// Stand-in for the classic DMS COM server: the creatable class of IDvDMSFuBParameter.
namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public class DvDMSFuBParameterClass : IDvDMSFuBParameter
    {
        public string Auftragsjahr { get; set; }
        public string AktVJ { get; set; }
        public string AktVM { get; set; }
        public string IDVSAuftrBez { get; set; }
        public string BtriebBez { get; set; }
        public string BtriebNr { get; set; }
        public string DokumentArt_Bez { get; set; }
        public string DokumentArt_Nr { get; set; }
        public string EmpfGrNummer { get; set; }
        public string EmpfNr { get; set; }
        public string EmpfBez { get; set; }
        public string Getraenlken { get; set; }
        public string Mandantentyp { get; set; }
        public string Steuerart_Bezeichnung { get; set; }
        public string Steuerart_Kennung { get; set; }
        public string VVOBJBez { get; set; }
        public string VVOBJNr { get; set; }
    }
}
