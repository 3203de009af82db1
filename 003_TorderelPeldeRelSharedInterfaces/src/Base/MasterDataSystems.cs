/*
 * The master-data system the DMS takes its clients, orders and case files from (SYS_TORDEREL.STAMMDATEN).
 */
namespace Torderel.PeldeRel.Shared.Base.PrivateInterfaces
{
    public enum MasterDataSystems
    {
        None = 0,
        EoClassic = 1,
        EoComfort = 2
    }
}
