/*
 * Lets the selection dialog find orders by a text filter, optionally limited to one client, count
 * the matches, turn them into browse entries and load the full order for a chosen entry. Both read
 * overloads go through OrderDtoToBrowseOrders, which cleans up the filter, loads orders with
 * ReadOrdersByFilter and maps each one with TransformOrder. GetOrderCount uses the same predicates
 * as ReadOrdersByFilter but only counts, so they must change together. The client number comes
 * from each order's Client navigation, and all access goes through one lazily resolved data model
 * service kept in a field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Interfaces.Services.Extensions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
  /// <summary>
  /// Fachkomponente zum Lesen von Auftragen für die Auswahl im DatenAuswahl
  /// </summary>
  [Torderel.Framework.PlugInModel.Service(typeof(PrivateInterface.Business.DataBrowseDialog.IDataBrowseOrderReader))]
  public class DataBrowseOrderReader : PrivateInterface.Business.DataBrowseDialog.IDataBrowseOrderReader
  {
    /// <summary>
    /// Cache behind DmsDataModelAccessSerice; it is only assigned inside that property getter.
    /// </summary>
    private IDmsDataModelAccessService _dmsDataModelAccessService;
    #region Public Methods

    /// <summary>
    /// Lesen der <see cref="IBrowseOrder"/> die zum Filter passen
    /// </summary>
    /// <param name="filter">Suchbegriff</param>
    /// <returns>Liste mit <see cref="IBrowseOrder"/></returns>
    public IList<IBrowseOrder> ReadBrowseOrders(string filter)
    {
      // A null prefilter selects the unrestricted search over name, year number and the client's
      // number.
      return OrderDtoToBrowseOrders(filter, null);
    }
    /// <summary>
    /// Lesen der <see cref="IBrowseOrder"/> die zum Filter und Prefilter passen
    /// </summary>
    /// <param name="filter">Suchbegriff</param>
    /// <returns>Liste mit <see cref="IBrowseOrder"/></returns>
    public IList<IBrowseOrder> ReadBrowseOrders(string filter, object preFilter)
    {
      // Only an IClient prefilter restricts the search; any other non-null object skips both
      // branches in ReadOrdersByFilter and yields an empty list.
      return OrderDtoToBrowseOrders(filter, preFilter);
    }
    /// <summary>
    /// Lesen die Anzahl gefundener <see cref="IBrowseOrder"/> die zum Filter passen
    /// </summary>
    /// <param name="filter">Suchbegriff</param>
    /// <param name="preFilter">Prefilter</param>
    /// <returns>Anzahl gefundener Aufträge</returns>
    public int GetOrderCount(string filter, object preFilter)
    {
      int result = 0;
      // Null is turned into empty because string.Copy below throws ArgumentNullException on null.
      if (filter == null)
        filter = string.Empty;
      try
      {
        var dataModelServiceOrder = DmsDataModelAccessSerice.AsDataModelAccess<IOrder>();
        if (dataModelServiceOrder != null)
        {
          if (preFilter == null)
          {
            // Without a prefilter the client number is searched too, e.g. filter "5" counts an
            // order whose client number is "50" even when its name and year number lack "5".
            var localFilter = string.Copy(filter);
            result = dataModelServiceOrder.AsExtendedAccess<IOrder>().QueryOperator(o => (o.Name.Contains(localFilter) ||
                                                      o.YearNumber.Contains(localFilter) ||
                                                      o.Client.Number.Contains(localFilter))
                                                && o.SysIndexState < 65000).Count();
          }
          // With a client prefilter o.Client.Number must equal the client's number exactly and the
          // filter searches only name and year number; a non-IClient prefilter leaves the count at
          // 0.
          if (preFilter is IClient)
          {
            IClient preFilterClient = preFilter as IClient;
            // A client with a null Number makes string.Copy throw, which is recorded and rethrown
            // by the catch below.
            var clientNumber = string.Copy(preFilterClient.Number);
            var orderFilter = string.Copy(filter);
            result = dataModelServiceOrder.AsExtendedAccess<IOrder>().QueryOperator(o => (o.Name.Contains(orderFilter) ||
                                                      o.YearNumber.Contains(orderFilter))
                                                && o.Client.Number == clientNumber
                                                && o.SysIndexState < 65000).Count();
          }

        }
      }
      catch (Exception ex)
      {
        // The error is recorded under this method's operation code, then rethrown with `throw;` so
        // the original stack trace reaches the caller.
        DmsRecorder.RecordError(PrivateInterface.OpCodes.DataBrowseDialog.DataBrowseModule.GetOrderCount, ex);
        throw;
      }
      return result;
    }

    /// <summary>
    /// Lesen der <see cref="IOrder"/> anhand des <see cref="IBrowseOrder"/>
    /// </summary>
    /// <param name="browseOrder"><see cref="IBrowseOrder"/></param>
    /// <returns><see cref="IOrder"/></returns>
    public IOrder ReadOrderByBrowseOrder(IBrowseOrder browseOrder)
    {
      // This method has no try/catch, so lookup failures reach the caller unrecorded.
      var dataModelServiceOrder = DmsDataModelAccessSerice.AsDataModelAccess<IOrder>();
      IOrder order = null;

      // A null browse entry or an unavailable service returns null instead of throwing.
      if (browseOrder != null && dataModelServiceOrder != null)
      {
        // Orders are looked up by Guid, the value TransformOrder copied into Id, unlike clients
        // and debtors/creditors, which use Identifier.
        order = dataModelServiceOrder.ReadSingle(o => o.Guid == browseOrder.Id);
      }
      return order;
    }

    /// <summary>
    /// Rückgabe einer leerer Liste <see cref="IBrowseOrder"/>
    /// </summary>
    /// <returns>Liste mit <see cref="EmptyBrowseOrder"/></returns>
    public IList<IBrowseOrder> GetEmptyList()
    {
      // Returns a new one-element list holding an EmptyBrowseOrder placeholder, not an empty list,
      // so every caller gets its own list.
      var emtyList = new List<IBrowseOrder>();
      var emptyOrder = new EmptyBrowseOrder();
      emtyList.Add(emptyOrder);
      return emtyList;
    }
    #endregion
    #region Private Properties
    private IDmsDataModelAccessService DmsDataModelAccessSerice
    {
      get
      {
        // If the provider returns null, the field stays null and the next access asks the provider
        // again.
        return _dmsDataModelAccessService ?? (_dmsDataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>());
      }
    }
    #endregion
    #region Private Methods

    /// <summary>
    /// Lesen der Aufträge anhand des Suchfilter  
    /// </summary>
    /// <param name="filter">Suchbegriff</param>
    /// <returns>Liste mit <see cref="IOrder"/></returns>
    private IList<IOrder> ReadOrdersByFilter(string filter, object preFilter)
    {
      // Starts as an empty list so that an unavailable service or an unrecognized prefilter
      // returns no entries instead of null.
      IList<IOrder> result = new List<IOrder>();
      try
      {
        var dataModelServiceOrder = DmsDataModelAccessSerice.AsDataModelAccess<IOrder>();
        if (dataModelServiceOrder != null)
        {
          if (preFilter == null)
          {
            // filter is never null here because OrderDtoToBrowseOrders has already turned null
            // into empty.
            var localFilter = string.Copy(filter);
            result = dataModelServiceOrder.Read(o => (o.Name.Contains(localFilter) ||
                                                      o.YearNumber.Contains(localFilter) ||
                                                      o.Client.Number.Contains(localFilter))
                                                && o.SysIndexState < 65000).ToList();
          }
          if (preFilter is IClient)
          {
            IClient preFilterClient = preFilter as IClient;
            var clientNumer = string.Copy(preFilterClient.Number);
            var orderFilter = string.Copy(filter);
            // This predicate must stay identical to the client branch in GetOrderCount.
            result = dataModelServiceOrder.Read(o => (o.Name.Contains(orderFilter) ||
                                                      o.YearNumber.Contains(orderFilter))
                                                && o.Client.Number == clientNumer
                                                && o.SysIndexState < 65000).ToList();
          }

        }
      }
      catch (Exception ex)
      {
        DmsRecorder.RecordError(PrivateInterface.OpCodes.DataBrowseDialog.DataBrowseModule.ReadOrderByFilter, ex);
        throw;
      }
      return result;
    }

    /// <summary>
    /// Transformieren von <see cref="IOrder"/> nach <see cref="IBrowseOrder"/>
    /// </summary>
    /// <param name="filter">Suchbegriff</param>
    /// <returns>Liste mit <see cref="IBrowseOrder"/></returns>
    private IList<IBrowseOrder> OrderDtoToBrowseOrders(string filter, object preFilter)
    {
      if (filter == null)
        filter = string.Empty;
      var orders = ReadOrdersByFilter(filter, preFilter);
      IList<IBrowseOrder> result = new List<IBrowseOrder>();

      // Entries keep the order in which the service returned the records.
      foreach (var order in orders)
      {
        var browseOrder = TransformOrder(order);
        if (browseOrder != null)
        {
          result.Add(browseOrder);
        }
      }
      return result;
    }

    /// <summary>
    /// Transformieren von <see cref="IOrder"/> nach <see cref="IBrowseOrder"/>
    /// </summary>
    /// <param name="order"><see cref="IOrder"/></param>
    /// <returns><see cref="IBrowseOrder"/></returns>
    private IBrowseOrder TransformOrder(IOrder order)
    {
      // Every order needs a non-null Client, or reading Client.Number throws
      // NullReferenceException; a null or non-numeric client number is shown empty.
      return new BrowseOrder
      {
        Id = order.Guid,
        Name = order.Name,
        Number = order.YearNumber,
        ClientNumber = DataBrowseClientNumber.Parse(order.Client.Number)
      };
    }
    #endregion
  }
}
