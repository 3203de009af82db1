// Stand-in for the classic DMS COM server: a folder (Ordner) of an area, named by id or name.
namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public interface IDvOrdner
    {
        int Id { get; set; }
        string Name { get; set; }
    }
}
