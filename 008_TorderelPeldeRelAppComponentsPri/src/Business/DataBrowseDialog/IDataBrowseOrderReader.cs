/*
 * Order counterpart of the case-file reader: list and count rows by filter text and an optional
 * pre-filter, then load the full IOrder for a chosen row.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
 public interface IDataBrowseOrderReader
 {
  IList<IBrowseOrder> ReadBrowseOrders(string filter);
  IList<IBrowseOrder> ReadBrowseOrders(string filter, object preFilter);
  IList<IBrowseOrder> GetEmptyList();
  int GetOrderCount(string filter, object preFilter);
  IOrder ReadOrderByBrowseOrder(IBrowseOrder browseOrder);
 }
}
