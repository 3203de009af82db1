// Stand-in for the DMSStammdatenUMarkt plug-in: the work item that runs a master-data transfer.
namespace DMSStammdatenUMarkt.Interface
{
    public interface IDataTransferWorkItem
    {
        DataTransferResult RunDataTransfer(DataTransferOptions options);
    }
}
