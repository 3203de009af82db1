// Stand-in for the classic DMS COM server: a register of a folder, named by id or name.
namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public interface IDvRegister
    {
        int Id { get; set; }
        string Name { get; set; }
    }
}
