/*
 * Cost-centre reader: rows by filter text with or without a pre-filter, a count that always takes
 * one, the full ICompanyCostCentre for a chosen row, and GetEmptyList.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
 public interface IDataBrowseCompanyCostCentreReader
 {
  IList<IBrowseCompanyCostCentre> ReadBrowseCompanyCostCentres(string filter);
  IList<IBrowseCompanyCostCentre> ReadBrowseCompanyCostCentres(string filter, object preFilter);
  int GetCompanyCostCentreCount(string filter, object preFilter);
  ICompanyCostCentre ReadCompanyCostCentreByBrowseCompanyCostCentre(IBrowseCompanyCostCentre browseCompanyCostCentre);
  IList<IBrowseCompanyCostCentre> GetEmptyList();
 }
}
