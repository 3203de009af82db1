/*
 * Contract for filling a case-file selection dialog: list rows matching a filter text and an
 * optional pre-filter, count them, and load the full ICaseFile for a chosen row.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
 public interface IDataBrowseCasefileReader
 {
  IList<IBrowseCasefile> ReadBrowseCasefiles(string filter);
  IList<IBrowseCasefile> ReadBrowseCasefiles(string filter, object preFilter);
  ICaseFile ReadCasefileByBrowseCasefile(IBrowseCasefile browseCasefile);
  int GetCasefileCount(string filter, object preFilter);
  IList<IBrowseCasefile> GetEmptyList();
 }
}
