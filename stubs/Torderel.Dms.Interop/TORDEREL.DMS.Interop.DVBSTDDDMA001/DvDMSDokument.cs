// Stand-in for the classic DMS COM server: the coclass interface of a DMS document.
namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public interface DvDMSDokument : IDvDMSDokument
    {
    }
}
