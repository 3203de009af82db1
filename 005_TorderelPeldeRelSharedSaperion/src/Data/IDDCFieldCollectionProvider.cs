/*
 * Supplies field definitions as IDdcField items for a given context string.
 */
using System.Collections;
using System.Collections.Generic;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    public interface IDdcFieldCollectionProvider
	{
        IEnumerable<IDdcField> GetFieldCollection(string context);
    }
}
