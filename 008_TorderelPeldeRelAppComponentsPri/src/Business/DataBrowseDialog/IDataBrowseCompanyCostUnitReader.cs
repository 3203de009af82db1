/*
 * Cost-unit reader: rows by filter text with or without a pre-filter, a count that always takes
 * one, a load method returning the full ICompanyCostUnit for a chosen row, and GetEmptyList.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
 public interface IDataBrowseCompanyCostUnitReader
 {
  IList<IBrowseCompanyCostUnit> ReadBrowseCompanyCostUnits(string filter);
  IList<IBrowseCompanyCostUnit> ReadBrowseCompanyCostUnits(string filter, object preFilter);
  int GetCompanyCostUnitCount(string filter, object preFilter);
  ICompanyCostUnit ReadCompanyCostCentreByBrowseCompanyCostCentre(IBrowseCompanyCostUnit browseCompanyCostUnit);
  IList<IBrowseCompanyCostUnit> GetEmptyList();
 }
}
