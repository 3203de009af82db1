/*
 * Extends IDmsBaseField with a read-only variant number and a settable Satzart.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IBusinessPartner : IDmsBaseField
    {
        string VariantNumber { get; }
        string Satzart { get; set; }
    }
}
