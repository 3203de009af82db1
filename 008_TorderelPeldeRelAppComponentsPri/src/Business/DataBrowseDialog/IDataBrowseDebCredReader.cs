/*
 * DebCred reader: rows by filter text with or without a pre-filter, a count that always takes one,
 * the full IDebCred for a chosen row, and GetEmptyList.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
 public interface IDataBrowseDebCredReader
 {
  IList<IBrowseDebCred> ReadBrowseDebCred(string filter);
  IList<IBrowseDebCred> ReadBrowseDebCred(string filter, object preFilter);
  int GetDebCredCount(string filter, object preFilter);
  IDebCred ReadDebCredByBrowseDebCred(IBrowseDebCred browseDebCred);
  IList<IBrowseDebCred> GetEmptyList();
 }
}
