/*
 * Shows a two-list selector in which the user picks several entries of one data type, then returns
 * the chosen identifiers. BrowseMultiple creates a child UI work item with an SDI workspace and a
 * browsing smart part. CreateItemSelectorWorkItem then adds columns from the type's attributed
 * properties and runs the selector inside the "deckWorkspaceItemSelector" workspace.
 * FillItemSelector loads every entry into the source list and the current selection into the
 * target list, and GetSearchColumns and GetSearchString build each row's search text. Once Show
 * returns, the target items are read, or the passed-in selection is returned if the user canceled.
 * In both cases the child work item is terminated afterwards.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData
{
    using Torderel.Framework.Collections;
    using Torderel.Framework.Diagnostics;
    using Torderel.Framework.Diagnostics.RealTimeTracing;
    using Torderel.Framework.MicroParts.ItemSelector;
    using Torderel.Framework.PresentationModel;
    using Torderel.Framework.PresentationModel.SmartParts;
    using Torderel.Framework.PresentationModel.Workspaces;
    using Torderel.Framework.WorkItemModel;
    using Torderel.Framework.Windows.Forms;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text;
    using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;
    using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
    using Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent;
    using CommonComponent = Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent;
    using System.Reflection;
    using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
    using System.ComponentModel;

    /// <summary>
    /// Klasse des ItemSelectorManagers
    /// </summary>
    public sealed class ItemSelectorManager
    {
        #region methods

        /// <summary>
        /// Öffnet den ItemSelector zur Mehrfachauswahl
        /// </summary>
        public IList<IIdentifier> BrowseMultiple(UIWorkItem workItem, ItemSelectorContextInfo contextInfo)
        {
            // Every exit path records its return value on this trace before it returns.
            using (var methodTrace = Tracer.TraceMethod(Level.Extended, Namespace.TraceCategory, this, workItem, contextInfo))
            {
                IList<IIdentifier> resultBrowser = new List<IIdentifier>();
                // Without context there is nothing to show, so a new empty list is returned before
                // any work item or workspace is created.
                if (contextInfo == null)
                {
                    Tracer.SetMethodReturnValue(methodTrace, resultBrowser);
                    return new List<IIdentifier>(0);
                }

                // All managers come from the caller's work item, not from the child work item
                // created below.
                var globalManager = workItem.Services.Get<IWorkItemManager>(true);
                var workspaceManager = workItem.Services.Get<IWorkspaceManager>(true);
                var smartPartManager = workItem.Services.Get<ISmartPartManager>(true);

                // This child work item owns the dialog's workspace and smart part. Terminating it
                // at the end tears them down together.
                var browsingWorkItem = workItem.WorkItems.AddNew<UIWorkItem>();

                // If no item explorer work item resolves for the child, the method returns the
                // still-empty result without building any UI.
                var itemExplorer = globalManager.GetWorkItem(browsingWorkItem, typeof(Torderel.Framework.MicroParts.ItemExplorer.IItemExplorerWorkItem)) as Torderel.Framework.MicroParts.ItemExplorer.IItemExplorerWorkItem;

                if (itemExplorer == null)
                {
                    browsingWorkItem.Terminate();
                    Tracer.SetMethodReturnValue(methodTrace, resultBrowser);
                    return resultBrowser;
                }

                var typeCatalog = workItem.Services.Get<ITypeCatalog>();

                // Each workspace gets a GUID name, so repeated calls never collide. If the created
                // workspace is not an IShellWorkspace, the cast yields null and the window is not
                // shown.
                var browsingWorkspace = workspaceManager.AddNewWorkspace(Guid.NewGuid().ToString(), typeof(Torderel.Framework.PresentationModel.Workspaces.ISdiWorkspace).ToString(), browsingWorkItem) as IShellWorkspace;

                // The smart part type is resolved through the type catalog, so the registered
                // implementation of the interface is used.
                var browsingWorkspaceSmartPartType = typeCatalog.GetRegisteredType(typeof(IDmsBrowsingItemSelectorSmartPart));

                var browsingWorkspaceSmartPart = smartPartManager.AddNewSmartPart(Guid.NewGuid().ToString(), browsingWorkspaceSmartPartType, browsingWorkItem) as IDmsBrowsingItemSelectorSmartPart;

                // The selector is run into this named workspace of the child work item, not into
                // the browsing workspace itself.
                var overallWorkspace = browsingWorkItem.Workspaces.Get("deckWorkspaceItemSelector");

                var itemSelectorWorkItem = CreateItemSelectorWorkItem(workItem, overallWorkspace, contextInfo);

                // Columns are added and Run is called before the lists are filled, so the rows
                // bind to existing columns.
                this.FillItemSelector(workItem, itemSelectorWorkItem, contextInfo);


                try
                {
                    if (browsingWorkspace != null && browsingWorkspaceSmartPart != null)
                    {
                        // The window title is overridden only when window info is available and the
                        // context supplies a non-empty title. Otherwise the smart part's own title
                        // stays.
                        var windowSmartPartInfo = (browsingWorkspaceSmartPart as ISmartPartInfoProvider).GetSmartPartInfo(typeof(WindowSmartPartInfo)) as WindowSmartPartInfo;

                        if (windowSmartPartInfo != null && !string.IsNullOrEmpty(contextInfo.Title))
                        {
                            windowSmartPartInfo.Title = contextInfo.Title;
                        }

                        browsingWorkspace.Show(browsingWorkspaceSmartPart);
                        // The result is read immediately after Show, and the selector's timer is
                        // stopped first.
                        if (itemSelectorWorkItem != null)
                        {
                            itemSelectorWorkItem.Timer.Stop();
                        }

                        // The result is built from the target list: the Data of each row, limited to
                        // IIdentifier entries with a non-null ID. For example, three target rows, one
                        // of which has a null ID, give two results.
                        if (!browsingWorkspaceSmartPart.IsCanceled && itemSelectorWorkItem != null)
                        {
                            foreach (var resultItem in itemSelectorWorkItem.DataItem.DataProvider.TargetItems
                                .Select(hierarchicalCollectionItem => hierarchicalCollectionItem.Data)
                                .OfType<IIdentifier>()
                                .Where(e => e.ID != null))
                            {
                                resultBrowser.Add(resultItem);
                            }
                        }
                        else
                        {
                            // wenn abbrechen dann alle übergenen
                            if (contextInfo.GetCurrentSelection() != null)
                            {
                                foreach (var originalValue in contextInfo.GetCurrentSelection() )
                                {
                                    // On cancel, or without a selector, the selection the caller
                                    // passed in is handed back unchanged, so the caller can assign
                                    // the result in every case.
                                    resultBrowser.Add(originalValue);
                                }
                            }

                        }
                    }
                }
                finally
                {
                    // UIWorkItem muss immer geschlossen werden im ItemSelector
                    browsingWorkItem.Terminate();
                }

                // If the window was never shown, the result is the empty list created at the
                // start.
                Tracer.SetMethodReturnValue(methodTrace, resultBrowser);
                return resultBrowser;
            }
        }

        /// <summary>
        /// Instanziiert die IItemSelectorWorkItem
        /// </summary>
        /// <param name="workItem">UIWorkItem einer Workflowdarstellung und zur Registrierung des IItemSelectorWorkItem war notwenidg um den ItemSelector nutzen zu können</param>
        /// <param name="workspace">IWorkspace</param>
        /// <returns>IItemSelectorWorkItem</returns>
        private IItemSelectorWorkItem CreateItemSelectorWorkItem(WorkItem workItem, IWorkspace workspace, ItemSelectorContextInfo contextInfo)
        {
            // Returns null when the selector type is not registered or cannot be created. The
            // caller passes that null on to FillItemSelector.
            using (var methodTrace = Tracer.TraceMethod(Level.Extended, Namespace.TraceCategory, this, workItem, workspace))
            {
                using (var traceScope = new TraceScope(CommonComponent.DataModule.ReadDms, "CreateItemSelectorWorkItem"))
                {
                    var typeCatalog = workItem.Services.Get<ITypeCatalog>();
                    // The concrete selector work item type comes from the type catalog
                    // registration of IItemSelectorWorkItem.
                    var itemSelectorWorkItemType = typeCatalog.GetRegisteredType(typeof(IItemSelectorWorkItem));
                    if (itemSelectorWorkItemType == null)
                    {
                        // PartialTrace: itemSelectorWorkItemType ist null
                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, null);
                        return null;
                    }

                    // ItemSelectorWorkItem anlegen
                    var itemSelectorWorkItem = workItem.Items.AddNew(itemSelectorWorkItemType) as IItemSelectorWorkItem;
                    // AddNew is non-generic here, so a type that does not implement
                    // IItemSelectorWorkItem yields null through the cast.
                    if (itemSelectorWorkItem == null)
                    {
                        // PartialTrace: itemSelectorWorkItem ist null
                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, null);
                        return null;
                    }

                    // Optionen setzen
                    var options = new ItemSelectorOptions();
                    // The flags are ORed onto the enum's default value. The target list is not
                    // limited to one entry, since this path returns every target item.
                    options |= ItemSelectorOptions.AllowFilter;
                    options |= ItemSelectorOptions.ShowCounters;
                    options |= ItemSelectorOptions.AllowColumnsProportionalResize;
                    options |= ItemSelectorOptions.ShowSearch;
                    options |= ItemSelectorOptions.AutomaticResearch;
                    options |= ItemSelectorOptions.ShowSearchAsDddropDown;
                    options |= ItemSelectorOptions.ShowSearchAsDgheader;
                    options |= ItemSelectorOptions.AddFilterStringColumnOnSearch;

                    var itemSelectorData = itemSelectorWorkItem.DataItem;
                    var dataType = contextInfo.DataType;
                    var dateTypeName = dataType.Name;
                    // The settings key is built per data type name. For a type named IBenutzer it
                    // becomes "PeldeRel.Settings.FilterFieldItemSelector.IBenutzer", so each type
                    // keeps its own filter settings.
                    itemSelectorWorkItem.SettingsKey = string.Format("{0}.{1}", "PeldeRel.Settings.FilterFieldItemSelector", dateTypeName);
                    itemSelectorData.SourceHeader = contextInfo.ExistingDataTitle;
                    itemSelectorData.TargetHeader = contextInfo.SelectedDataTitle;
                    // Both status texts start empty, so the headers come only from the context
                    // titles.
                    itemSelectorData.SourceStatus = string.Empty;
                    itemSelectorData.TargetStatus = string.Empty;

                    // Spalten anlegen
                    var dataProvider = itemSelectorData.DataProvider;
                    // Only public properties are read. For an interface type, GetProperties
                    // returns only members declared on that interface, not on interfaces it
                    // inherits.
                    var propertyInfos = dataType.GetProperties();

                    // The column filter matches GetSearchColumns except for the search strategy,
                    // so a property can be shown as a column yet be left out of the search text.
                    foreach (PropertyInfo propertyInfoItem in propertyInfos)
                    {
                        // ID is never shown as a column. It serves only as the fallback search
                        // text and as the condition for pre-selection and for the result.
                        if (propertyInfoItem.Name == "ID")
                        {
                            continue;
                        }

                        DmsListDropDownInfoAttribute infos = propertyInfoItem.GetCustomAttribute<DmsListDropDownInfoAttribute>(true);
                        if (infos == null)
                        {
                            continue;
                        }
                        if (!infos.Visible)
                        {
                            continue;
                        }

                        var browsableAutoColumnAttribute = propertyInfoItem.GetCustomAttribute<BrowsableAttribute>(true);
                        if (browsableAutoColumnAttribute != null && !browsableAutoColumnAttribute.Browsable)
                        {
                            continue;
                        }

                        var propertyName = propertyInfoItem.Name;
                        var displayNameAttribute = propertyInfoItem.GetCustomAttribute<DisplayNameAttribute>(true);
                        // An attribute's non-empty DisplayName replaces the property name as the
                        // header.
                        if (displayNameAttribute != null && !string.IsNullOrEmpty(displayNameAttribute.DisplayName))
                        {
                            propertyName = displayNameAttribute.DisplayName;
                        }

                        // For IBenutzer, Longname always gets the header "Benutzer", even when a
                        // DisplayName attribute is present.
                        if (dataType == typeof(IBenutzer) && propertyInfoItem.Name == "Longname")
                        {
                            propertyName = "Benutzer";
                        }
                        // The binding path starts with "Data." because each row is a
                        // HierarchicalCollectionItem whose Data holds the entity. The same column
                        // is added to the source, search and target lists so they show identical
                        // columns.
                        dataProvider.SourceItems.AddColumn(dataType, string.Format("Data.{0}", propertyInfoItem.Name), propertyName, false);
                        dataProvider.SearchItems.AddColumn(dataType, string.Format("Data.{0}", propertyInfoItem.Name), propertyName, false);
                        dataProvider.TargetItems.AddColumn(dataType, string.Format("Data.{0}", propertyInfoItem.Name), propertyName, false);
                    }

                    // Run aufrufen mit Horizontalen-Layout
                    itemSelectorWorkItem.Run(workspace, options, "Torderel.Framework.MicroParts.ItemSelector.ItemSelectorHorizontalGridSmartPart");

                    traceScope.Done();
                    Tracer.SetMethodReturnValue(methodTrace, itemSelectorWorkItem);
                    return itemSelectorWorkItem;
                }
            }
        }

        /// <summary>
        /// Füllt die ItemListen des ItemSelectors
        /// </summary>
        /// <param name="itemSelectorWorkItem">ItemSelectorWorkItem</param>
        /// <param name="contextInfo">Mit den Daten welche verabeitet werden sollen zuzüglich der Rückgabewerte.</param>
        private void FillItemSelector(WorkItem workItem, IItemSelectorWorkItem itemSelectorWorkItem, ItemSelectorContextInfo contextInfo)
        {
            using (Tracer.TraceMethod(Level.Extended, Namespace.TraceCategory, this, workItem, itemSelectorWorkItem, contextInfo))
            {
                using (var traceScope = new TraceScope(CommonComponent.DataModule.ReadDms, "FillItemSelector"))
                {
                    // Without a selector work item, both lists stay as they were and nothing is
                    // loaded.
                    if (null == itemSelectorWorkItem)
                    {
                        // PartialTrace: itemSelectorWorkItem ist null
                        traceScope.Done();
                        return;
                    }

                    var itemSelectorData = itemSelectorWorkItem.DataItem;

                    // Both lists are cleared first, so filling again does not duplicate rows.
                    itemSelectorData.DataProvider.TargetItems.Clear();
                    itemSelectorData.DataProvider.SourceItems.Clear();

                    var allSearchColumns = GetSearchColumns(contextInfo);

                    // Change notifications are turned off while the rows are collected in local
                    // collections. The rows are then added in one range per list before
                    // notifications are turned back on.
                    itemSelectorData.DataProvider.SourceItems.BeginUpdate();
                    itemSelectorData.DataProvider.SourceItems.RaiseListChangedEvents = false;
                    itemSelectorData.DataProvider.TargetItems.BeginUpdate();
                    itemSelectorData.DataProvider.TargetItems.RaiseListChangedEvents = false;

                    var collectionItems = new Collection<HierarchicalCollectionItem>();
                    var targetItems = new Collection<HierarchicalCollectionItem>();

                    var allData = contextInfo.GetDataList();

                    foreach (var item in allData)
                    {
                        // Each entity is wrapped in a row whose Data is the entity and whose
                        // Presentation holds the searchable text.
                        var collectionItem = new HierarchicalCollectionItem(null);
                        collectionItem.Data = item;
                        var genericPresentation = GetSearchString(allSearchColumns, item);

                        collectionItem.Presentation = genericPresentation;

                        collectionItems.Add(collectionItem);

                        // Entries with an empty or whitespace ID still appear in the source list
                        // but are never pre-selected.
                        if (string.IsNullOrWhiteSpace(item.ID))
                        {
                            continue;
                        }

                        // A null current selection pre-selects every entry that has an ID.
                        // Otherwise, membership is decided by the selection list's Contains.
                        if (contextInfo.GetCurrentSelection() == null || contextInfo.GetCurrentSelection().Contains(item))
                        {
                            // The clone for the target list is taken before Visible is set to
                            // false on the presentation object assigned to the source row.
                            targetItems.Add(collectionItem.Clone() as HierarchicalCollectionItem);
                            genericPresentation.Visible = false;
                        }
                    }

                    // For each list, the range is added while updates are suspended, then events
                    // are turned back on, then EndUpdate closes the update.
                    itemSelectorData.DataProvider.SourceItems.AddItemRange(collectionItems);
                    itemSelectorData.DataProvider.SourceItems.RaiseListChangedEvents = true;
                    itemSelectorData.DataProvider.SourceItems.EndUpdate();
                    itemSelectorData.DataProvider.TargetItems.AddItemRange(targetItems);
                    itemSelectorData.DataProvider.TargetItems.RaiseListChangedEvents = true;

                    itemSelectorData.DataProvider.TargetItems.EndUpdate();

                    // The placeholder option is added only above 1000 entries. 1001 entries turn
                    // it on, exactly 1000 do not.
                    if (allData.Count > 1000)
                    {
                        itemSelectorWorkItem.Options = itemSelectorWorkItem.Options |= ItemSelectorOptions.DisplayPlaceholderOnSearchEmpty;
                    }

                    traceScope.Done();
                    return;
                }
            }
        }

        /// <summary>
        /// Erstellt die Text für die suche.
        /// </summary>
        /// <param name="proInfoList">Zu durchsuchende Eigenschaften</param>
        /// <param name="item">Gewünschte Daten </param>
        /// <returns>GenericPresentation</returns>
        /// <exception cref="System.ArgumentNullException">
        /// Ausnahme wenn proInfoList NULL ist
        /// </exception>
        private static GenericPresentation GetSearchString(IList<PropertyInfo> proInfoList, IIdentifier item)
        {
            // A null property list throws, but an empty list is allowed and leads to the ID
            // fallback below.
            Guard.ArgumentNotNull(proInfoList, "proInfoList");

            GenericPresentation rc = new GenericPresentation();
            if (item == null)
            {
                // A null entry still gets a presentation, with empty text.
                rc.Text = string.Empty;
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                foreach (PropertyInfo pi in proInfoList)
                {
                    // Values are appended without a separator. "Anna" and "Berg" become
                    // "AnnaBerg". Null values convert to an empty string and are skipped.
                    string value = Convert.ToString(pi.GetValue(item, null));

                    if (!string.IsNullOrEmpty(value))
                    {
                        sb.Append(value);
                    }
                }

                // If every searchable value is empty, the ID becomes the text. If the ID is empty
                // as well, the text is empty.
                if (sb.Length > 0)
                {
                    rc.Text = sb.ToString();
                }
                else if (!string.IsNullOrEmpty(item.ID))
                {
                    rc.Text = item.ID;
                }
                else
                {
                    rc.Text = string.Empty;
                }
            }

            return rc;
        }

        /// <summary>
        /// Ermittelt die Spalten im ItemSelector welche im äußeren DD durchsucht werden sollen
        /// Gibt für Mehrfachauswahl alle Spalten wieder.
        /// </summary>
        /// <param name="contextInfo">Kontext der Info Objecte</param>
        /// <returns>Lister der Spalten</returns>
        private static IList<PropertyInfo> GetSearchColumns(ItemSelectorContextInfo contextInfo)
        {
            // Both the context and its data type must be non-null, otherwise an exception is
            // thrown before any reflection.
            Guard.ArgumentNotNull(contextInfo, "contextInfo");

            var dataType = contextInfo.DataType;
            Guard.ArgumentNotNull(dataType, "dataType");

            var propertyInfos = dataType.GetProperties();
            var list = new List<PropertyInfo>();
            foreach (PropertyInfo propertyInfoItem in propertyInfos)
            {
                // ID is never searchable through this list. It enters the search text only through
                // the fallback in GetSearchString.
                if (propertyInfoItem.Name == "ID")
                {
                    continue;
                }

                DmsListDropDownInfoAttribute infos = propertyInfoItem.GetCustomAttribute<DmsListDropDownInfoAttribute>(true);
                if (infos == null)
                {
                    continue;
                }

                if (!infos.Visible)
                {
                    continue;
                }

                // This is the only check beyond the column filter. Properties marked NotSearchable
                // stay visible as columns but add nothing to the search text.
                if (infos.SearchStrategy == DmsDropDownSearchStrategy.NotSearchable)
                {
                    continue;
                }

                var browsableAutoColumnAttribute = propertyInfoItem.GetCustomAttribute<BrowsableAttribute>(true);
                if (browsableAutoColumnAttribute != null && !browsableAutoColumnAttribute.Browsable)
                {
                    continue;
                }


                list.Add(propertyInfoItem);
            }

            // The list keeps the order returned by GetProperties, which sets the order of the
            // values in the concatenated search text.
            return list;
        }

        #endregion
    }
}
