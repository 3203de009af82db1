/*
 * How far a client master-data update (VGS) has progressed for a document.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public enum VgsStates
    {
        Undefined,
        DapNotStarted,
        Called,
        TaxClientCreated
    }
}
