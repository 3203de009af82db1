/*
 * Supplies the field definitions (DDC fields) of an archive table.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    /// <summary>
    /// Registered as the IDdcFieldCollectionProvider service.
    /// </summary>
    [DmsService(typeof(IDdcFieldCollectionProvider))]
    public class DdcFieldCollectionProvider : IDdcFieldCollectionProvider
    {
        public IEnumerable<IDdcField> GetFieldCollection(string context)
        {
            var fields = SaperionComApi.Application.DdcFields(context);
            var result = new List<IDdcField>();
            // The collection is indexed from 1, hence the loop runs from 1 to Count inclusive. An
            // empty collection gives an empty list.
            for (int i = 1; i <= fields.Count; i++)
            {
                // The cast throws InvalidCastException for any item that is not an IDdcField.
                result.Add((IDdcField)fields.Item(i));
            }
            return result;
        }
    }
}
