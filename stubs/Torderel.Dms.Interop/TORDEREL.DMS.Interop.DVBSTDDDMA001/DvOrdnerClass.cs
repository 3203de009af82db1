// Stand-in for the classic DMS COM server: the creatable class of IDvOrdner.
namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public class DvOrdnerClass : IDvOrdner
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
