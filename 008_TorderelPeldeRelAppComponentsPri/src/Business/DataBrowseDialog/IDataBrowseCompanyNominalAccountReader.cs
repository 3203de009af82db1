/*
 * Nominal-account reader: rows by filter text with or without a pre-filter, a count that always
 * takes one, the full ICompanyNominalAccount for a chosen row, and GetEmptyList for an empty
 * selection list.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
 public interface IDataBrowseCompanyNominalAccountReader
 {
  IList<IBrowseCompanyNominalAccount> ReadBrowseCompanyNominalAccount(string filter);
  IList<IBrowseCompanyNominalAccount> ReadBrowseCompanyNominalAccount(string filter, object preFilter);
  int GetCompanyNominalAccountCount(string filter, object preFilter);
  ICompanyNominalAccount ReadCompanyNominalAccountByBrowseCompanyNominalAccount(IBrowseCompanyNominalAccount browseCompanyNominalAccount);
  IList<IBrowseCompanyNominalAccount> GetEmptyList();
 }
}
