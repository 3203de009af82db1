// Stand-in for the DMSStammdatenUMarkt plug-in: result codes of a master-data transfer.
namespace DMSStammdatenUMarkt.Interface
{
    public enum ResultCode
    {
        Ok,
        Error
    }
}
