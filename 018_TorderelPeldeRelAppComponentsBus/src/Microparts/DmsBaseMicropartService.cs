/*
 * Base for the micropart services. It holds the injected WorkItem and resolves framework services
 * from that work item's service collection on first use, caching each one in a private field. It
 * also reads display text from one fixed resource base and turns escaped line breaks into real
 * ones.
 */
using System;
using System.Threading;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.Collections;
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.Messages;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
#pragma warning disable 1591

  public abstract class DmsBaseMicropartService
  {
    #region Workitem

    /// <summary>
    /// Marked as required for injection; every service getter below dereferences it, so it must be
    /// set before any of them is read.
    /// </summary>
    [ServiceDependency(Required = true)]
    // A service built by the DMS service provider rather than by a work item (a macro's or a
    // connector's call) gets the host's work item, or else a work item of its own, with the services it asks for.
    public WorkItem WorkItem { get { return _workItem ?? (_workItem = AppComponentsServices.AddTo(EnvironmentSupport.WorkItem as WorkItem ?? new WorkItem())); } set { _workItem = value; } }

    private WorkItem _workItem;

    #endregion

    #region Protected properties
    
    protected IWorkItemManager WorkItemManager
    {
      // Once the service is cached, the ?? skips the call. Otherwise EnsureInitialized fills the
      // field once, even when threads race. It throws if Services.Get returns null instead of
      // caching that null.
      get { return this._workItemManager ?? (this._workItemManager = LazyInitializer.EnsureInitialized(ref this._workItemManager, () => this.WorkItem.Services.Get<IWorkItemManager>())); }
    }

    protected IConfigurationManager ConfigurationManager
    {
      get { return this._configurationManager ?? (this._configurationManager = LazyInitializer.EnsureInitialized(ref this._configurationManager, () => this.WorkItem.Services.Get<IConfigurationManager>())); }
    }

    protected IResourceDataManager ResourceDataManager
    {
      get { return this._resourceDataManager ?? (this._resourceDataManager = LazyInitializer.EnsureInitialized(ref this._resourceDataManager, () => this.WorkItem.Services.Get<IResourceDataManager>())); }
    }

    protected ITypeCatalog TypeCatalog
    {
      get { return this._typeCatalog ?? (this._typeCatalog = LazyInitializer.EnsureInitialized(ref this._typeCatalog, () => this.WorkItem.Services.Get<ITypeCatalog>())); }
    }

    protected IDmsDataModelAccessService DataModelAccessService
    {
      // Unlike the getters above, this uses a plain ??, so a null from Services.Get is not an
      // error and is requested again on the next access.
      get { return this._dataAccessService ?? (this._dataAccessService = this.WorkItem.Services.Get<IDmsDataModelAccessService>()); }
    }

    protected IMessageManager MessageManager
    {
      get { return this._messageManager ?? (this._messageManager = this.WorkItem.Services.Get<IMessageManager>()); }
    }

    #endregion

    #region Class members

    private IWorkItemManager _workItemManager;
    private IConfigurationManager _configurationManager;
    private IResourceDataManager _resourceDataManager;
    private ITypeCatalog _typeCatalog;
    private IDmsDataModelAccessService _dataAccessService;
    private IMessageManager _messageManager;

    #endregion

    #region Common-Functions
    /// <summary>
    /// returns functional string by resource key
    /// </summary>
    protected String GetString(String resourceKey)
    {
      // Null and empty keys are both rejected with ArgumentNullException.
      if (String.IsNullOrEmpty(resourceKey))
      {
        throw new ArgumentNullException("resourceKey", "NO resource-key given!");
      }

      var result = this.ResourceDataManager.Get<String>(resourceKey, "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");

      if (!String.IsNullOrEmpty(result))
      {
        // Replaces the two characters backslash and n stored in the resource text with
        // Environment.NewLine; a stored A\nB comes back as A and B on separate lines.
        result = result.Replace("\\n", Environment.NewLine);
      }

      return result;
    }

    #endregion
  }
#pragma warning restore 1591
}
