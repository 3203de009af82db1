// Stand-in for the DMSStammdatenUMarkt plug-in: the outcome of a master-data transfer.
namespace DMSStammdatenUMarkt.Interface
{
    public class DataTransferResult
    {
        public ResultCode ResultCode { get; set; }
    }
}
