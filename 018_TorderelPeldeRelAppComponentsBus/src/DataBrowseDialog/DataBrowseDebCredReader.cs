/*
 * Lets the selection dialog find debtors/creditors by a text filter, optionally limited to one
 * client, count the matches, turn them into browse entries and load the full record for a chosen
 * entry. Both read overloads go through DebCredDtoToBrowseDebCred, which cleans up the filter,
 * loads records with ReadDebCredsByFilter and maps each one with TransformDebCred. GetDebCredCount
 * uses the same predicates as ReadDebCredsByFilter but only counts, so the two must be changed
 * together for the count to equal the list length. All access goes through one lazily resolved
 * data model service kept in a field.
 */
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
  /// Fachkomponente zum Lesen von DebCred für die Auswahl im DatenAuswahl
  /// </summary>
  [Torderel.Framework.PlugInModel.Service(typeof(PrivateInterface.Business.DataBrowseDialog.IDataBrowseDebCredReader))]
  public class DataBrowseDebCredReader : PrivateInterface.Business.DataBrowseDialog.IDataBrowseDebCredReader
  {
    /// <summary>
    /// Cache behind DmsDataModelAccessSerice; it is only assigned inside that property getter.
    /// </summary>
    private IDmsDataModelAccessService _dmsDataModelAccessService;

    #region Public Methods

    /// <summary>
    ///Lesen der DebCred anhand des Suchfilter  
    /// </summary>
    /// <param name="filter">Suchbegriff</param>
    /// <returns>Liste mit BrowseDebCred</returns>
    public IList<IBrowseDebCred> ReadBrowseDebCred(string filter)
    {
      // A null prefilter selects the unrestricted search, where the filter text is also matched
      // against the client number.
      return DebCredDtoToBrowseDebCred(filter, null);
    }
    /// <summary>
    /// Lesen der DebCred anhand des Suchfilter mit Prefilter Mandant
    /// </summary>
    /// <param name="filter">Suchbegriff</param>
    /// <param name="preFilter">Prefilter</param>
    /// <returns>Liste mit BrowseDebCred</returns>
    public IList<IBrowseDebCred> ReadBrowseDebCred(string filter, object preFilter)
    {
      // Only an IClient prefilter restricts the search; any other non-null object skips both
      // branches in ReadDebCredsByFilter and yields an empty list.
      return DebCredDtoToBrowseDebCred(filter, preFilter);
    }
    /// <summary>
    /// Lesen der Anzahl von DebCred anhand des Suchfilter mit Prefilter Mandant
    /// </summary>
    /// <param name="filter">Suchbegriff</param>
    /// <param name="preFilter">Prefilter</param>
    /// <returns>Anzahl gefundener DebCred</returns>
    public int GetDebCredCount(string filter, object preFilter)
    {
      int result = 0;
      // Null is turned into empty because string.Copy below throws ArgumentNullException on null.
      if (filter == null)
        filter = string.Empty;
      try
      {
        var dataModelServiceDebCred = DmsDataModelAccessSerice.AsDataModelAccess<IDebCred>();
        if (dataModelServiceDebCred != null)
        {
          // Without a prefilter the client number is searched too, e.g. filter "12" counts a
          // record with ClientNumber "120" even when its name and number lack "12".
          if (preFilter == null)
          {
            var localFilter = string.Copy(filter);
            result = dataModelServiceDebCred.AsExtendedAccess<IDebCred>().QueryOperator(dc => (dc.Name.Contains(localFilter) ||
                                                      dc.Number.Contains(localFilter) ||
                                                      dc.ClientNumber.Contains(localFilter))
                                                && dc.SysIndexState < 65000).Count();
          }
          // With a client prefilter the client number must match exactly and the filter searches
          // only name and number; a non-IClient prefilter leaves the count at 0.
          if (preFilter is IClient)
          {
            IClient preFilterClient = preFilter as IClient;
            // A client with a null Number makes string.Copy throw, which is recorded and rethrown
            // by the catch below.
            var clientNumber = string.Copy(preFilterClient.Number);
            var debCredFilter = string.Copy(filter);
            result = dataModelServiceDebCred.AsExtendedAccess<IDebCred>().QueryOperator(dc => (dc.Name.Contains(debCredFilter) ||
                   dc.Number.Contains(debCredFilter))
                                                               && dc.ClientNumber == clientNumber
                                                               && dc.SysIndexState < 65000).Count();
          }

        }
      }
      catch (Exception ex)
      {
        // The error is recorded under this method's operation code, then rethrown with `throw;` so
        // the original stack trace reaches the caller.
        DmsRecorder.RecordError(PrivateInterface.OpCodes.DataBrowseDialog.DataBrowseModule.GetDebCredCount, ex);
        throw;
      }
      return result;
    }

    /// <summary>
    /// Lesen der <see cref="IDebCred"/> anhand des <see cref="IBrowseDebCred"/>
    /// </summary>
    /// <param name="browseDebCred"><see cref="IBrowseDebCred"/></param>
    /// <returns><see cref="IDebCred"/></returns>
    public IDebCred ReadDebCredByBrowseDebCred(IBrowseDebCred browseDebCred)
    {
      // This method has no try/catch, so lookup failures reach the caller unrecorded.
      var dataModelServiceDebCred = DmsDataModelAccessSerice.AsDataModelAccess<IDebCred>();
      IDebCred debCred = null;

      // A null browse entry or an unavailable service returns null instead of throwing.
      if (browseDebCred != null && dataModelServiceDebCred != null)
      {
        // Looks up by Identifier, the same key TransformDebCred copied into Id.
        debCred = dataModelServiceDebCred.ReadSingle(dc => dc.Identifier == browseDebCred.Id);
      }
      return debCred;
    }

    /// <summary>
    /// Returns a new one-element list holding an EmptyBrowseDebCred placeholder, not an empty list,
    /// so every caller gets its own list.
    /// </summary>
    public IList<IBrowseDebCred> GetEmptyList()
    {
      var emtyList = new List<IBrowseDebCred>();
      var emptyDebred = new EmptyBrowseDebCred();
      emtyList.Add(emptyDebred);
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
    /// Lesen der DebCreds anhand des Suchfilter  
    /// </summary>
    /// <param name="filter">Suchbegriff</param>
    /// <returns>Liste mit <see cref="IDebCred"/></returns>
    private IList<IDebCred> ReadDebCredsByFilter(string filter, object preFilter)
    {
      // Starts as an empty list so that an unavailable service or an unrecognized prefilter
      // returns no entries instead of null.
      IList<IDebCred> result = new List<IDebCred>();
      try
      {
        var dataModelServiceDebCred = DmsDataModelAccessSerice.AsDataModelAccess<IDebCred>();
        if (dataModelServiceDebCred != null)
        {
          if (preFilter == null)
          {
            // filter is never null here because DebCredDtoToBrowseDebCred has already turned null
            // into empty.
            var localFilter = string.Copy(filter);
            result = dataModelServiceDebCred.Read(dc => (dc.Name.Contains(localFilter) ||
                                                      dc.Number.Contains(localFilter) ||
                                                      dc.ClientNumber.Contains(localFilter))
                                                && dc.SysIndexState < 65000).ToList();
          }
          if (preFilter is IClient)
          {
            IClient preFilterClient = preFilter as IClient;
            var clientNumer = string.Copy(preFilterClient.Number);
            var debCredFilter = string.Copy(filter);
            // This predicate must stay identical to the client branch in GetDebCredCount.
            result = dataModelServiceDebCred.Read(dc => (dc.Name.Contains(debCredFilter) ||
                   dc.Number.Contains(debCredFilter))
                                                               && dc.ClientNumber == clientNumer
                                                               && dc.SysIndexState < 65000).ToList();
          }

        }
      }
      catch (Exception ex)
      {
        DmsRecorder.RecordError(PrivateInterface.OpCodes.DataBrowseDialog.DataBrowseModule.ReadDebCredByFilter, ex);
        throw;
      }
      return result;
    }

    /// <summary>
    /// Transformieren von <see cref="IDebCred"/> nach <see cref="IBrowseDebCred"/>
    /// </summary>
    /// <param name="filter">Suchbegriff</param>
    /// <returns>Liste mit <see cref="IBrowseDebCred"/></returns>
    private IList<IBrowseDebCred> DebCredDtoToBrowseDebCred(string filter, object preFilter)
    {
      if (filter == null)
        filter = string.Empty;
      var debCreds = ReadDebCredsByFilter(filter, preFilter);
      IList<IBrowseDebCred> result = new List<IBrowseDebCred>();

      // Entries keep the order in which the service returned the records.
      foreach (var debCred in debCreds)
      {
        var browseDebCred = TransformDebCred(debCred);
        if (browseDebCred != null)
        {
          result.Add(browseDebCred);
        }
      }
      return result;
    }

    /// <summary>
    /// Transformieren von <see cref="IDebCred"/> nach <see cref="IBrowseDebCred"/>
    /// </summary>
    /// <param name="debCred"><see cref="IDebCred"/></param>
    /// <returns><see cref="IBrowseDebCred"/></returns>
    private IBrowseDebCred TransformDebCred(IDebCred debCred)
    {
      // A null or non-numeric client number such as "A1" is shown empty.
      return new BrowseDebCred
      {
        Id = debCred.Identifier,
        DebCredName = debCred.Name,
        DebCredNumber = debCred.Number,
        ClientNumber = DataBrowseClientNumber.Parse(debCred.ClientNumber)
      };
    }
    #endregion
  }
}
