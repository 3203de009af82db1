/*
 * Holds one name/value pair from u_dms_eigenschaften, with both values kept as strings and no
 * conversion.
 */
using System.Globalization;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    [DmsDataModelTableName("u_dms_eigenschaften")]
    [DmsDto(typeof(IProperty))]
    public class Property : DmsBaseDto, IProperty
    {
        [DmsDataModelMapping("eigenschaft")]
        public string Name { set; get; }

        [DmsDataModelMapping("Wert")]
        public string Value { set; get; }

        public override string ToString()
        {
            // Invariant formatting, e.g. Name "A" with a null Value gives "Name=A;Value=".
            return string.Format(CultureInfo.InvariantCulture, "Name={0};Value={1}", Name, Value);
        }
    }
}
