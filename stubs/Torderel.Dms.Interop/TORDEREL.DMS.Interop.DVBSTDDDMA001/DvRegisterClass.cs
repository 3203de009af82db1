// Stand-in for the classic DMS COM server: the creatable class of IDvRegister.
namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public class DvRegisterClass : IDvRegister
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
