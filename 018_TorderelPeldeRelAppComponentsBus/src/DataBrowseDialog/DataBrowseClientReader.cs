/*
 * Lets the selection dialog find clients whose name, number or tax number contains a filter text,
 * count the matches, turn them into browse entries and load the full client for a chosen entry.
 * ReadBrowseClients goes through ClientDtoToBrowseClients, which cleans up the filter, loads with
 * ReadClientsByFilter and maps each client with TransformClient. GetClientCount uses the same
 * predicate but only counts, so the two must change together. Clients take no prefilter, and all
 * access goes through one lazily resolved data model service kept in a field.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Interfaces.Services.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
  /// <summary>
  /// Fachkomponente zum Lesen von Mandanten für die Auswahl im DatenAuswahl
  /// </summary>
  [Torderel.Framework.PlugInModel.Service(typeof(PrivateInterface.Business.DataBrowseDialog.IDataBrowseClientReader))]
  public class DataBrowseClientReader : PrivateInterface.Business.DataBrowseDialog.IDataBrowseClientReader
  {
    /// <summary>
    /// Cache behind DmsDataModelAccessSerice; it is only assigned inside that property getter.
    /// </summary>
    private IDmsDataModelAccessService _dmsDataModelAccessService;

    #region Public Methods

    /// <summary>
    /// Lesen der Mandanten anhand des Suchfilter  
    /// </summary>
    /// <param name="filter">Suchbegriff</param>
    /// <returns>Liste mit BrowseClients</returns>
    public IList<IBrowseClient> ReadBrowseClients(string filter)
    {
      return ClientDtoToBrowseClients(filter);
    }

    /// <summary>
    /// Lesen der Anzahl Mandanten anhand des Suchfilter  
    /// </summary>
    /// <param name="filter">Suchbegriff</param>
    /// <returns>Anzahl der gefundenen Mandanten</returns>
    public int GetClientCount(string filter)
    {
      int result = 0;
      // Null is turned into empty because string.Copy below throws ArgumentNullException on null.
      if (filter == null)
        filter = string.Empty;
      try
      {
        var dataModelServiceClient = DmsDataModelAccessSerice.AsDataModelAccess<IClient>();
        if (dataModelServiceClient != null)
        {
          var localFilter = string.Copy(filter);
          // The filter is matched against name, number and tax number, e.g. filter "12" counts a
          // client numbered "3120" as well as one whose tax number contains "12".
          result = dataModelServiceClient.AsExtendedAccess<IClient>().QueryOperator(c => (c.Name.Contains(localFilter) ||
                                                     c.Number.Contains(localFilter) ||
                                                     c.TaxNo.Contains(localFilter))
                                               && c.SysIndexState < 65000).Count();
        }
      }
      catch (Exception ex)
      {
        // The error is recorded under this method's operation code, then rethrown with `throw;` so
        // the original stack trace reaches the caller.
        DmsRecorder.RecordError(PrivateInterface.OpCodes.DataBrowseDialog.DataBrowseModule.GetClientCount, ex);
        throw;
      }
      return result;
    }

    /// <summary>
    /// Lesen der <see cref="IClient"/> anhand des <see cref="IBrowseClient"/> 
    /// </summary>
    /// <param name="browseClient"><see cref="IBrowseClient"/></param>
    /// <returns><see cref="IClient"/></returns>
    public IClient ReadClientByBrowseClient(IBrowseClient browseClient)
    {
      // Unlike the other steps, this lookup is not wrapped in the record-and-rethrow handling.
      var dataModelServiceClient = DmsDataModelAccessSerice.AsDataModelAccess<IClient>();
      IClient result = null;

      // A null browse entry or an unavailable service returns null.
      if (browseClient != null && dataModelServiceClient != null)
      {
        // An entry without an Id, such as one with a null or empty key, fails with a business
        // exception before any lookup is tried.
        if (string.IsNullOrEmpty(browseClient.Id))
        {
          throw new DmsAppComponentsBusinessException("Kein eindeutiger Schlüssel für den ausgewählten Mandanten vorhanden (MANDANT_ID ist <NULL>)");
        }

        // Looks up by Identifier, the same key TransformClient copied into Id.
        result = dataModelServiceClient.ReadSingle(c => c.Identifier == browseClient.Id);
      }
      return result;
    }

    /// <summary>
    /// Erzeugen einer leeren Liste <see cref="IBrowseClient"/>
    /// </summary>
    /// <returns>Liste mit <see cref="EmptyBrowseClient"/>/></returns>
    public IList<IBrowseClient> GetEmptyList()
    {
      // Returns a new one-element list holding an EmptyBrowseClient placeholder, not an empty
      // list, so every caller gets its own list.
      var emtyList = new List<IBrowseClient>();
      var emptyClient = new EmptyBrowseClient();
      emtyList.Add(emptyClient);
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
    /// Lesen der Mandanten anhand des Suchfilter  
    /// </summary>
    /// <param name="filter">Suchbegriff</param>
    /// <returns>Liste mit <see cref="IClient"/></returns>
    private IList<IClient> ReadClientsByFilter(string filter)
    {
      // Starts as an empty list so that an unavailable service returns no entries instead of null.
      IList<IClient> result = new List<IClient>();
      try
      {
        var dataModelServiceClient = DmsDataModelAccessSerice.AsDataModelAccess<IClient>();
        if (dataModelServiceClient != null)
        {
          // filter is never null here because ClientDtoToBrowseClients has already turned null
          // into empty.
          var localFilter = string.Copy(filter);
          // This predicate must stay identical to the one in GetClientCount so that the count
          // equals the number of loaded entries.
          result = dataModelServiceClient.Read(c => (
                        c.Name.Contains(localFilter) ||
                        c.Number.Contains(localFilter) ||
                        c.TaxNo.Contains(localFilter))
                                               && c.SysIndexState < 65000).ToList();
        }
      }
      catch (Exception ex)
      {
        DmsRecorder.RecordError(PrivateInterface.OpCodes.DataBrowseDialog.DataBrowseModule.ReadClientsByFilter, ex);
        throw;
      }
      return result;
    }

    /// <summary>
    /// Transformieren von <see cref="IClient"/> nach <see cref="IBrowseClient"/>
    /// </summary>
    /// <param name="filter">Suchbegriff</param>
    /// <returns>Liste mit <see cref="IBrowseClient"/></returns>
    private IList<IBrowseClient> ClientDtoToBrowseClients(string filter)
    {
      if (filter == null)
        filter = string.Empty;
      var clients = ReadClientsByFilter(filter);
      IList<IBrowseClient> result = new List<IBrowseClient>();

      // Entries keep the order in which the service returned the records.
      foreach (var client in clients)
      {
        var browseClient = TransformClient(client);
        if (browseClient != null)
        {
          result.Add(browseClient);
        }
      }
      return result;
    }

    /// <summary>
    /// Transformieren von <see cref="IClient"/> nach <see cref="IBrowseClient"/>
    /// </summary>
    /// <param name="client"><see cref="IClient"/></param>
    /// <returns><see cref="IBrowseClient"/></returns>
    private IBrowseClient TransformClient(IClient client)
    {
      // A null or non-numeric client number such as "M-7" is shown empty; the tax number is
      // copied unchanged.
      return new BrowseClient
      {
        Id = client.Identifier,
        Name = client.Name,
        Number = DataBrowseClientNumber.Parse(client.Number),
        TaxNumber = client.TaxNo
      };
    }

    #endregion
  }
}
