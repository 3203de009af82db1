/*
 * Client counterpart of the case-file reader, without a pre-filter: list and count rows by filter
 * text, then load the full IClient for a chosen row.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;


namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
 public interface IDataBrowseClientReader
 {
  IList<IBrowseClient> ReadBrowseClients(string filter);
  IList<IBrowseClient> GetEmptyList();
  int GetClientCount(string filter);
  IClient ReadClientByBrowseClient(IBrowseClient browseClient);
 }
}
