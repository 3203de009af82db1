// Stand-in for the classic DMS COM server: a collection of DMS documents, indexed from 1.
namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public interface IDvDMSDokumentColl
    {
        int Count { get; }
        IDvDMSDokument Item(int index);
        void RegSB_Dokument(DvDMSDokument document);
    }
}
