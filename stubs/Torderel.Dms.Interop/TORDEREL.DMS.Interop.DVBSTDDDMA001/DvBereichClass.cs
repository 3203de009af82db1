// Stand-in for the classic DMS COM server: the creatable class of IDvBereich.
namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public class DvBereichClass : IDvBereich
    {
        public int Id { get; set; }
        public int FuBId { get; set; }
        public string Name { get; set; }
    }
}
