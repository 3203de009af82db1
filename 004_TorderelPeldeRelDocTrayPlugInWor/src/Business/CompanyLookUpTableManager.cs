/*
 * Keeps the pick lists of the company mask's extenders in step with the selected company: a
 * multi-select list takes the freshly read entries, a look-up table is read once per company and
 * kept in the caller's cache.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
    using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

    [Service(typeof(ICompanyLookUpTableManager))]
    public class CompanyLookUpTableManager : ICompanyLookUpTableManager
    {
        [ServiceDependency]
        public IDmsDataAccess DmsDataAccess { get; set; }

        /// <summary>
        /// The impersonal accounts ("AccountingView.ImpersonalAccount") are the company's ledger accounts.
        /// </summary>
        public void RefreshLookUpTable(string lookUpTable, string companyNumber, IDictionary<string, IList<IDmsBaseField>> cache, BindingList<IDmsBaseField> target)
        {
            IList<IDmsBaseField> values = null;
            if (!string.IsNullOrEmpty(companyNumber) && !cache.TryGetValue(companyNumber, out values))
            {
                values = lookUpTable == "AccountingView.ImpersonalAccount" ? DmsDataAccess.ReadSachkonto(companyNumber) : null;
                if (values != null)
                    cache[companyNumber] = values;
            }

            RefreshMultiSelectField(target, values ?? new List<IDmsBaseField>());
        }

        public void RefreshMultiSelectField(BindingList<IDmsBaseField> target, IList<IDmsBaseField> values)
        {
            target.RaiseListChangedEvents = false;
            target.Clear();
            foreach (var value in values ?? new List<IDmsBaseField>())
                target.Add(value);
            target.RaiseListChangedEvents = true;
            target.ResetBindings();
        }
    }
}
