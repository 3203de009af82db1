// Stand-in for the classic DMS COM server: an area (Bereich) of the DMS filing plan; FuBId is the receiver group it serves.
namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public interface IDvBereich
    {
        int Id { get; set; }
        int FuBId { get; set; }
        string Name { get; set; }
    }
}
