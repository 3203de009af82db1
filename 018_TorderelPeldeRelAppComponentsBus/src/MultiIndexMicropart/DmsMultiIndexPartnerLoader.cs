/*
 * Finds which plug-ins take part in multi-indexing and reads each one's setup from configuration.
 * GetPartnerComponents builds the partner list once and keeps it in an instance cache for later
 * calls. The list holds the module's own plug-in first, then every entry of the
 * "PeldeRelMultiIndexPartner" configuration section. GetPartnerSetup first makes sure the named
 * plug-in is loaded and activated through the plug-in manager, then reads a
 * DmsMultiIndexPartnerSetup from that plug-in's configuration context. Missing configuration is
 * noted in the recorder scopes and yields no extra partners or a null setup rather than an error.
 */
using System;
using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.ConfigurationModel;
// REMINDER: needed for '<ServiceAttribute>'
using Torderel.Framework.PlugInModel;
using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart
{
  /// <summary>
  /// '<see cref="DmsMultiIndexPartnerLoader"/>' is the 'multi-index-partner-loader'-service for the DMS multi-index-logic.
  /// </summary>
  [Service(typeof(IDmsMultiIndexPartnerLoader))]
  public sealed class DmsMultiIndexPartnerLoader : DmsBaseMicropartService, IDmsMultiIndexPartnerLoader
  {
    #region 'IDmsMultiIndexPartnerLoader'

    /// <summary>
    /// Gets the partner components.
    /// </summary>
    /// <returns>IReadOnlyCollection&lt;IPlugInCategoryInfo&gt;.</returns>
    /// <exception cref="DmsAppComponentsBusinessException">NO partner-collection!
    /// or
    /// ERROR in GetPartnerComponents</exception>
    public System.Collections.Generic.IReadOnlyCollection<IPlugInCategoryInfo> GetPartnerComponents()
    {
      // Stays null until the cache or the initial build supplies a list; the throw below ensures
      // it is non-null when Count is read after the try.
      System.Collections.Generic.IReadOnlyCollection<IPlugInCategoryInfo> retPartnerCollection = null;
      using (IRecorderScope detailsScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, OpCodes.MultiIndexDialog.MultiIndexDialogModule.GetPartnerComponents, null, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
      {
        try
        {
          // A cached list is returned unchanged on every later call on this instance, so the
          // partner section is read from configuration only once.
          retPartnerCollection = GetFromCache();
          if (retPartnerCollection == null)
          {
            // The initial build always holds at least the own plug-in entry; for example, two
            // configured partners give a list of three.
            retPartnerCollection = GetInitialPartners();
            if (retPartnerCollection != null)
            {
              AddToCache(retPartnerCollection);
            }
            else
            {
              throw new DmsAppComponentsBusinessException("NO partner-collection!");
            }
          }
        }
        catch (System.Exception exception)
        {
          // System exceptions are rethrown before anything is recorded; other
          // exceptions are recorded first and then either rethrown as they are or
          // wrapped in a business exception.
          if (exception.IsSystemException())
          {
            throw;
          }
          DmsRecorder.RecordError(OpCodes.MultiIndexDialog.MultiIndexDialogModule.GetPartnerComponents, exception);
          if (exception.IsOfType<DmsAppComponentsBusinessException>())
          {
            throw;
          }
          throw new DmsAppComponentsBusinessException("ERROR in GetPartnerComponents", exception);
        }
        // The recorded return value is the partner count formatted in the current culture, for
        // example "3".
        detailsScope.SetScopeReturnValue(retPartnerCollection.Count.ToString(System.Globalization.CultureInfo.CurrentCulture));
      }
      return retPartnerCollection;
    }

    /// <summary>
    /// Gets the partner setup.
    /// </summary>
    /// <param name="plugInRef">The plug in reference.</param>
    /// <returns>IDmsMultiIndexPartnerSetup.</returns>
    public IDmsMultiIndexPartnerSetup GetPartnerSetup(string plugInRef)
    {
      // Checked before the recorder scope opens, so an empty reference fails without a trace
      // entry; the helpers repeat the same check.
      if (string.IsNullOrEmpty(plugInRef))
      {
        throw new System.ArgumentNullException("plugInRef", "NO plugInRef given!");
      }
      IDmsMultiIndexPartnerSetup retPartnerSetup = null;
      using (IRecorderScope detailsScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, OpCodes.MultiIndexDialog.MultiIndexDialogModule.GetPartnerSetup, plugInRef, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
      {
        // ensure the right plug-in section is loaded
        LoadPartnerPlugin(plugInRef);
        // get the setup for the given 'plugInRef'
        retPartnerSetup = GetPartnerSetupData(plugInRef);
        // A missing setup is not an error: the scope records "<null>" and the caller receives
        // null.
        detailsScope.SetScopeReturnValue(retPartnerSetup != null ? "OK" : "<null>");
      }
      return retPartnerSetup;
    }

    #endregion // 'IDmsMultiIndexPartnerLoader'


    #region Helper-Methods

    /// <summary>
    /// Gets the plug-in-category-information-cache.
    /// </summary>
    /// <value>The plug-in-category-information-cache.</value>
    private System.Collections.Generic.IReadOnlyCollection<IPlugInCategoryInfo> PlugInCategoryInfoCache
    {
      // Null means the list has not been built yet; only AddToCache writes it, and the value lives
      // as long as this service instance.
      get;
      set;
    }

    /// <summary>
    /// Gets all plug-in-category-informations from cache.
    /// </summary>
    /// <returns>ICollection&lt;IPlugInCategoryInfo&gt;.</returns>
    private System.Collections.Generic.IReadOnlyCollection<IPlugInCategoryInfo> GetFromCache()
    {
      return this.PlugInCategoryInfoCache;
    }

    /// <summary>
    /// Adds the specified partner-collection to the cache.
    /// </summary>
    /// <param name="partnerCollection">The partner-collection.</param>
    private void AddToCache(System.Collections.Generic.IReadOnlyCollection<IPlugInCategoryInfo> partnerCollection)
    {
      this.PlugInCategoryInfoCache = partnerCollection;
    }

    /// <summary>
    /// Gets the initial partners plug-in-category-informations.
    /// </summary>
    private System.Collections.Generic.IReadOnlyCollection<IPlugInCategoryInfo> GetInitialPartners()
    {
      // A List keeps duplicates, so a configured entry with the own plug-in reference would appear
      // next to the own entry added below.
      System.Collections.Generic.ICollection<IPlugInCategoryInfo> retPartnerCollection = CreatePartnerCollection();
      GetSelfAsPartner(retPartnerCollection);
      GetPartnerCategoryInfo(retPartnerCollection);

      // List<T> implements IReadOnlyCollection<T>, so this cast returns the same list and not
      // null.
      return retPartnerCollection as System.Collections.Generic.IReadOnlyCollection<IPlugInCategoryInfo>;
    }

    /// <summary>
    /// Create the partner-collection.
    /// </summary>
    /// <returns>ICollection&lt;IPlugInCategoryInfo&gt;.</returns>
    private System.Collections.Generic.ICollection<IPlugInCategoryInfo> CreatePartnerCollection()
    {
      return new System.Collections.Generic.List<IPlugInCategoryInfo>();
    }

    /// <summary>
    /// Gets the own plug-in-category-information as partner addtionally.
    /// </summary>
    /// <param name="partnerCollection">The partner collection.</param>
    /// <exception cref="System.ArgumentNullException">NO partnerCollection given!</exception>
    private void GetSelfAsPartner(System.Collections.Generic.ICollection<IPlugInCategoryInfo> partnerCollection)
    {
      if (partnerCollection == null)
      {
        throw new System.ArgumentNullException("partnerCollection", "NO partnerCollection given!");
      }
      // The own plug-in is always the first entry, ahead of all configured partners.
      var catInfo = new PlugInCategoryInfo("Torderel.PeldeRel.AppComponents.MultiIndexLogic.PlugIn");
      partnerCollection.Add(catInfo);
    }

    /// <summary>
    /// Gets the partner informations from configuration-manager.
    /// </summary>
    /// <param name="partnerCollection">The partner-collection.</param>
    /// <exception cref="System.ArgumentNullException">NO partnerCollection given!</exception>
    private void GetPartnerCategoryInfo(System.Collections.Generic.ICollection<IPlugInCategoryInfo> partnerCollection)
    {
      if (partnerCollection == null)
      {
        throw new System.ArgumentNullException("partnerCollection", "NO partnerCollection given!");
      }
      using (IRecorderScope detailsScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, OpCodes.MultiIndexDialog.MultiIndexDialogModule.GetPartnerCategoryInfo, null, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
      {
        // Reads the whole "PeldeRelMultiIndexPartner" section; when it is absent nothing is added
        // and the list keeps only the own entry.
        var isFound = ConfigurationManager.TryRead<PlugInCategoryInfoCollection>(out PlugInCategoryInfoCollection catInfoColleciton, "PeldeRelMultiIndexPartner");
        if (isFound)
        {
          detailsScope.RecordInformation("FOUND {0} partners", catInfoColleciton.Count);
          // Entries are appended in configuration order, and each reference is recorded as it is
          // added.
          foreach (var plugInCatInfo in catInfoColleciton)
          {
            partnerCollection.Add(plugInCatInfo);
            detailsScope.RecordInformation("Added {0}", plugInCatInfo.PlugInRef);
          }
        }
        else
        {
          detailsScope.RecordInformation("NO partners for {0}", "PeldeRelMultiIndexPartner");
        }
      }
    }

    /// <summary>
    /// Loads the partner plug in.
    /// </summary>
    /// <param name="plugInRef">The plug-in-reference.</param>
    /// <exception cref="System.ArgumentNullException">NO plugInRef given!</exception>
    private void LoadPartnerPlugin(string plugInRef)
    {
      if (string.IsNullOrEmpty(plugInRef))
      {
        throw new System.ArgumentNullException("plugInRef", "NO plugInRef given!");
      }
      var myPlugInManager = WorkItem.Services.Get<IPlugInManager>();
      // A plug-in is loaded only when the manager does not already hold this reference, so
      // repeated setup requests for one partner load it once.
      if (!myPlugInManager.PlugIns.Contains(plugInRef))
      {
        // check for own
        if (plugInRef.Contains("Torderel.PeldeRel.AppComponents.MultiIndexLogic.PlugIn"))
        {
          // use configuration with this plug-in-reference for loading
          var configContext = ConfigurationManager.GetConfigurationContext("Torderel.PeldeRel.AppComponents.MultiIndexDialog.PlugIn");
          // Any reference that contains the own plug-in name takes this branch, because Contains
          // matches substrings. It is loaded with the dialog plug-in's configuration context
          // rather than a context named after plugInRef.
          myPlugInManager.LoadPlugIn(configContext, plugInRef);
          myPlugInManager.ActivatePlugIns();
        }
        else
        {
          // Other partners are loaded by reference alone; ActivatePlugIns follows each single load
          // in both branches.
          myPlugInManager.LoadPlugIn(plugInRef);
          myPlugInManager.ActivatePlugIns();
        }
      }
    }

    /// <summary>
    /// Gets the partner setup.
    /// </summary>
    /// <param name="plugInRef">The plug-in-reference.</param>
    /// <exception cref="System.ArgumentNullException">NO plugInRef given!</exception>
    private IDmsMultiIndexPartnerSetup GetPartnerSetupData(string plugInRef)
    {
      // Both failure cases below return null; only the recorder notes which one occurred.
      IDmsMultiIndexPartnerSetup retPartnerSetup = null;
      if (string.IsNullOrEmpty(plugInRef))
      {
        throw new System.ArgumentNullException("plugInRef", "NO plugInRef given!");
      }
      using (IRecorderScope detailsScope = DmsRecorder.RecordScope(Reasons.BusinessLogic, OpCodes.MultiIndexDialog.MultiIndexDialogModule.GetPartnerSetupData, plugInRef, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
      {
        // get specific configuration-context
        var configContext = ConfigurationManager.GetConfigurationContext(plugInRef);
        if (configContext != null)
        {
          // The setup is read from the partner's own configuration context, not from the section
          // that lists the partners.
          var isSetupFound = ConfigurationManager.TryRead<DmsMultiIndexPartnerSetup>(out DmsMultiIndexPartnerSetup localSetup, configContext);
          if (isSetupFound)
          {
            retPartnerSetup = localSetup;
          }
          else
          {
            detailsScope.RecordInformation("NO setup!");
          }
        }
        else
        {
          detailsScope.RecordInformation("NO configuration-context!");
        }
      }
      return retPartnerSetup;
    }

    #endregion Helper-Methods
  }
}
