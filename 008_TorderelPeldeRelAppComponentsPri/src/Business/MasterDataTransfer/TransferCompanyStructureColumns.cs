/*
 * Which data of a company a single-company transfer reads: its structures.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public enum TransferCompanyStructureColumns
    {
        Structure
    }
}
