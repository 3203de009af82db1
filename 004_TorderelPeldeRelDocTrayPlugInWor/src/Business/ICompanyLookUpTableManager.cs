/*
 * Keeps the pick lists of the company mask's extenders in step with the selected company.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface ICompanyLookUpTableManager
    {
        void RefreshLookUpTable(string lookUpTable, string companyNumber, IDictionary<string, IList<IDmsBaseField>> cache, BindingList<IDmsBaseField> target);

        void RefreshMultiSelectField(BindingList<IDmsBaseField> target, IList<IDmsBaseField> values);
    }
}
