/*
 * Employee counterpart of the case-file reader: list and count rows by filter text and an optional
 * pre-filter, then load the full IEmployee for a chosen row.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
 public interface IDataBrowseEmployeeReader
 {
  IList<IBrowseEmployee> ReadBrowseEmployees(string filter);
  IList<IBrowseEmployee> ReadBrowseEmployees(string filter, object preFilter);
  IList<IBrowseEmployee> GetEmptyList();
  int GetEmployeeCount(string filter, object preFilter);
  IEmployee ReadEmployeeByBrowseEmployee(IBrowseEmployee browseEmployee);
 }
}
