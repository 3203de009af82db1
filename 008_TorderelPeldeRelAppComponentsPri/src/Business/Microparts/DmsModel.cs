/*
 * The document kinds of the DMS whose fields the multi-index dialog offers.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    public enum DmsModel
    {
        Dokument,
        Beleg,
        Unternehmen,
        Akte
    }
}
