/*
 * Builds a three-level tree of areas, folders and registers from the data-access service and
 * caches it on this handler. GetInitialEditingInfo hands that tree to the indexing dialog as the
 * value hierarchy. RequestHierarchicalDataView opens a picker through a hierarchical-data work
 * item, with a caption and hint read from resources, and RequestFieldForHierarchicalDataItem maps
 * a picked item's level to the field that holds that level. GetValueFieldGroup then builds a
 * strategy key from the field's physical name and whether the picked item is empty, and dispatches
 * to one of six strategies. Each strategy fills or clears the name fields and hidden id fields of
 * a replacement group.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
    #region usings

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Resources;

    using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
    using Torderel.PeldeRel.AppComponents.PrivateInterface;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Interfaces.Services;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
    using Torderel.Framework.Collections;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog;
    using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

    #endregion usings

    /// <summary>
    /// The handler holds two pieces of state for its whole lifetime: the cached filing plan and the
    /// lazily built strategy table. Both are built once and never reset. A hierarchy built on the
    /// first call is reused for every later call on the same instance, so changes in the data store
    /// after that point are not reflected by this instance.
    /// </summary>
    [Torderel.Framework.Collections.TypeCatalogEntry("MultiIndex.DmsFilingPlanFieldHandler")]
    public sealed class DmsFilingPlanFieldHandler : DmsBaseFieldHandler, IMultiIndexFieldHandler, IMultiIndexHierarchicalDataViewProvider
    {
        #region constants

        /// <summary>
        /// Every group returned by GetValueFieldGroup carries this name. Together with
        /// ReplaceExistingGroup = true, each new result stands in for the group returned before it.
        /// </summary>
        private const string GroupName = "Ablagerahmenplan";
        /// <summary>
        /// Appended after an underscore to a physical name to form the key for a cleared selection,
        /// for example "ARP_ORDNER_BEZ" becomes "ARP_ORDNER_BEZ_$EMPTY$". MakeStrategyKey and
        /// FilingPlanStrategies must build this suffix identically or the empty strategies are
        /// never found.
        /// </summary>
        private const string EmptyToken = "$EMPTY$";
        /// <summary>
        /// Used as the display name of every hidden id field that GetHiddenIdField creates,
        /// whichever level it belongs to.
        /// </summary>
        private const string NameOfIdField = "Id";

        #endregion constants

        /// <summary>
        /// Null until the first successful GetInitialEditingInfo call, and it holds the complete
        /// tree after that. It is only assigned once CreateFilingPlan has returned without
        /// throwing.
        /// </summary>
        private Framework.Collections.HierarchicalCollection FilingPlanCache { get; set; }

        #region methods

        #region interface implementations

        /// <summary>
        /// Makes sure the filing plan exists, registers the grouping for the first two tree levels,
        /// and publishes the tree on editingInfo. The hierarchy it publishes is the same cached
        /// instance on every call, so callers share one object.
        /// </summary>
        public void GetInitialEditingInfo(
            MultiIndexFieldEditingInfo editingInfo,
            IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // Runs before the record scope is opened because the scope reads
            // editingInfo.Field.PhysicalName.
            GuardEditingInfo(editingInfo);

            using (var scope = DmsRecorder.RecordScope(
                                   Reasons.INTERNA,
                                   OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanGetInitialEditingInfo,
                                   editingInfo.Field.PhysicalName,
                                   TraceCategory.Microparts,
                                   this))
            {
                var filingPlan = FilingPlanCache;

                // If CreateFilingPlan throws, the assignment to FilingPlanCache below is skipped.
                // The cache stays null, so a partly filled tree is never kept and the next call
                // starts the build again from scratch.
                if (filingPlan == null)
                {
                    filingPlan = this.CreateHierarchicalCollection();
                    this.CreateFilingPlan(filingPlan);

                    FilingPlanCache = filingPlan;
                }
                else
                {
                    scope.RecordInformation("filing-plan taken fromc cache!");
                }

                // This adds keys 0 and 1 to the caller's dictionary. If that dictionary is a
                // Dictionary that already contains either key, Add throws ArgumentException, so
                // the grouping infos must not have been filled for those levels before this call.
                this.CreateGroupingInfoForFilingPlan(editingInfo.GroupingInfos);

                editingInfo.HierarchyOfValues = filingPlan;
                // The flag is set together with HierarchyOfValues so the dialog can tell that a
                // hierarchy was supplied for this field.
                editingInfo.HierarchySet = true;

                scope.SetScopeReturnValue(filingPlan != null ? "FilingPlan OK" : "<null>");
            }
        }

        /// <summary>
        /// Called after a value has been picked or cleared in one of the filing-plan fields. It
        /// returns a new group whose value fields have been filled by the matching strategy. For
        /// example, if currentField is ARP_ORDNER_BEZ and the item is not empty, the key is
        /// "ARP_ORDNER_BEZ" and AddDependentFieldsWhenFolderIsGiven runs. If the item is empty, the
        /// key "ARP_ORDNER_BEZ_$EMPTY$" selects AddDependentFieldsWhenFolderIsEmpty instead.
        /// </summary>
        public MultiIndexValueFieldGroup GetValueFieldGroup(
            MultiIndexValueField currentField,
            IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardCurrentField(currentField);

            MultiIndexValueFieldGroup result = null;

            using (var scope = DmsRecorder.RecordScope(
                                   Reasons.INTERNA,
                                   OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanGetValueFieldGroup,
                                   currentField.PhysicalName,
                                   TraceCategory.Microparts,
                                   this))
            {
                try
                {
                    // This check throws ArgumentException when the field has no hierarchical item,
                    // or when the item's Name is null or empty. Because the Name check applies to
                    // empty items as well, a cleared selection must still carry a name to reach
                    // the empty strategies. The throw happens inside the try, so it goes through
                    // the catch handling below.
                    var dataItem = GuardHierarchicalDataItem(currentField);

                    scope.RecordInformation("dataItem is OK");

                    // Watch out: if already added to field-group, then group and its values CANNOT BE CHANGED ANYMORE!
                    result = this.CreateBasicFilingPlanFieldsGroup();

                    // The key is the bare physical name for a real item, and the physical name
                    // plus "_$EMPTY$" for an empty one.
                    var strategyKey = this.MakeStrategyKey(currentField, dataItem);

                    // A field whose physical name is null or empty produces an empty key. That
                    // case is only logged, and the group goes back to the caller with no value
                    // fields.
                    if (!string.IsNullOrEmpty(strategyKey))
                    {
                        // A physical name outside the three filing-plan fields has no entry in the
                        // table, so the lookup returns null.
                        var fieldStrategy = GetStrategyForKey(strategyKey);

                        if (fieldStrategy != null)
                        {
                            //// dispatch
                            fieldStrategy(result, currentField, dataItem, valueFields);
                        }
                        else
                        {
                            // No exception is raised when no strategy matches. The caller still
                            // receives the basic group, with an empty ValueFields list.
                            scope.RecordInformation("ERROR: NO strategy for key: {0}", strategyKey);
                        }
                    }
                    else
                    {
                        scope.RecordInformation(
                            "ERROR: NO strategy-key: {0}",
                            currentField.PhysicalName);
                    }
                }
                catch (Exception exception)
                {
                    // System exceptions are rethrown without being recorded. All other exceptions
                    // are recorded first. Business exceptions raised by a strategy are then
                    // rethrown unchanged, and every remaining exception is wrapped, so callers
                    // only ever see DmsAppComponentsBusinessException from this method apart from
                    // system exceptions.
                    if (exception.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(
                        Reasons.FAILED,
                        OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanGetValueFieldGroup,
                        TraceCategory.Microparts,
                        exception);

                    if (exception.IsOfType<DmsAppComponentsBusinessException>())
                    {
                        throw;
                    }

                    throw new DmsAppComponentsBusinessException(
                        "ERROR in GetValueFieldGroup (Filing-Plan)",
                        exception);
                }

                scope.SetScopeReturnValue(result != null ? "result-group OK" : "result-group <null>");
            }

            return result;
        }

        /// <summary>
        /// Runs the hierarchical-data work item as a picker for field over hierarchicalData and
        /// returns the item it reports back. When no work item is available, it records the problem
        /// and throws instead of returning null.
        /// </summary>
        public MultiIndexHierarchicalDataItem RequestHierarchicalDataView(
            MultiIndexField field,
            IBindingList hierarchicalData,
            MultiIndexHierarchicalDataPresentationInfo presentationInfo)
        {
            GuardCurrentField(field);

            MultiIndexHierarchicalDataItem result = null;

            using (var scope = DmsRecorder.RecordScope(
                                   Reasons.INTERNA,
                                   OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanRequestHierarchicalDataView,
                                   field.PhysicalName,
                                   TraceCategory.Microparts,
                                   this))
            {
                // WorkItem is the handler's own work-item context, and the picker work item is
                // looked up within it.
                var workItem = WorkItemManager.GetWorkItem<IDmsMultiIndexHierarchicalDataWorkItem>(WorkItem);

                if (workItem != null)
                {
                    // The work item is started before ShowHierarchicalData and terminated
                    // afterwards. This brackets a single picker session per call.
                    workItem.AsWorkItem().Run();

                    // Presentation info passed in by the caller always takes precedence. The
                    // caption and hint built from resources are only used when the caller passes
                    // null.
                    if (presentationInfo == null)
                    {
                        presentationInfo = this.CreatePresentationInfoForField(field);
                    }

                    result = workItem.ShowHierarchicalData(field, hierarchicalData, presentationInfo);

                    workItem.AsWorkItem().Terminate();
                }
                else
                {
                    scope.RecordInformation("ERROR: hierarchical-data-workitem is <null>!");

                    throw new DmsAppComponentsBusinessException(
                        "ERROR: hierarchical-data-workitem is <null>!");
                }
            }

            return result;
        }

        /// <summary>
        /// Tells the dialog which field a picked item belongs to, based on the item's level. For
        /// example, if the user is editing ARP_BEREICH_BEZ and picks a Register item, the result is
        /// a new field named ARP_REGISTER_BEZ with display name "Register". If the level matches
        /// the current field, the caller's own instance is returned, so its existing state is kept.
        /// </summary>
        public MultiIndexField RequestFieldForHierarchicalDataItem(
            MultiIndexField currentField,
            MultiIndexHierarchicalDataItem dataItem)
        {
            // This map is built anew on every call. Its MultiIndexField instances carry only
            // PhysicalName and DisplayName, so a field returned from here has none of the caller's
            // other settings.
            var containingFields = new Dictionary<DmsFilingPlanObjectType, MultiIndexField>
                                       {
                                           {
                                               DmsFilingPlanObjectType.Area,
                                               new MultiIndexField
                                                   {
                                                       PhysicalName = "ARP_BEREICH_BEZ",
                                                       DisplayName =
                                                           "Bereich"
                                                   }
                                               },
                                           {
                                               DmsFilingPlanObjectType.Folder,
                                               new MultiIndexField
                                                   {
                                                       PhysicalName = "ARP_ORDNER_BEZ",
                                                       DisplayName =
                                                           "Ordner"
                                                   }
                                               },
                                           {
                                               DmsFilingPlanObjectType.Register,
                                               new MultiIndexField
                                                   {
                                                       PhysicalName = "ARP_REGISTER_BEZ",
                                                       DisplayName =
                                                           "Register"
                                                   }
                                               }
                                       };

            GuardCurrentField(currentField);

            // The null check runs before the record scope because the scope's arguments include
            // dataItem.Name.
            if (dataItem == null)
            {
                throw new ArgumentNullException("dataItem", "NO data-item given!");
            }

            MultiIndexField result = null;

            using (var scope =
                DmsRecorder.RecordScope(
                    Reasons.INTERNA,
                    OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanRequestFieldForHierarchicalDataItem,
                    "field: {0} | item: {1}",
                    TraceCategory.Microparts,
                    this,
                    currentField.PhysicalName,
                    dataItem.Name))
            {
                // The item's ElementType string is parsed back into the enum, reversing the
                // enum-to-string conversion done in CreateHierarchicalDataItem.
                var theObjectType = GetElementTypeFromHierarchicalDataItem(dataItem);

                // An item whose ElementType is missing, or is not an exact enum name, also ends up
                // here as Unknown and causes the exception below.
                if (theObjectType == DmsFilingPlanObjectType.Unknown)
                {
                    var error = string.Format(
                        CultureInfo.CurrentCulture,
                        "ERROR: NO element-type in item ({0})",
                        dataItem.ElementType);

                    scope.RecordInformation(error);

                    throw new DmsAppComponentsBusinessException(error);
                }

                var theField = containingFields[theObjectType];

                // The comparison is ordinal, so physical names must match exactly, including case.
                if (!string.Equals(theField.PhysicalName, currentField.PhysicalName, StringComparison.Ordinal))
                {
                    result = theField;
                }
                else
                {
                    result = currentField;
                }
            }

            return result;
        }

        #endregion interface implementations

        #region private

        /// <summary>
        /// Maps each strategy key to the method that builds the value fields for it. There are two
        /// entries per level: one for a picked item and one for a cleared item. The delegates are
        /// bound to this instance, so they use its data access and recorder.
        /// </summary>
        private IDictionary<string, Action<MultiIndexValueFieldGroup, MultiIndexValueField,
                MultiIndexHierarchicalDataItem,
                IReadOnlyDictionary<string, MultiIndexValueField>>> FilingPlanStrategies
        {
            get
            {
                // The table is created on first access and reused after that. Its keys must stay
                // in step with what MakeStrategyKey produces.
                if (_filingPlanStrategies == null)
                {
                    _filingPlanStrategies =
                        new Dictionary<string, Action<MultiIndexValueFieldGroup, MultiIndexValueField,
                            MultiIndexHierarchicalDataItem,
                            IReadOnlyDictionary<string, MultiIndexValueField>>>
                            {
                                {
                                    "ARP_BEREICH_BEZ",
                                    this
                                        .AddDependentFieldsWhenAreaIsGiven
                                    },
                                {
                                    "ARP_BEREICH_BEZ" + "_" + EmptyToken,
                                    this
                                        .AddDependentFieldsWhenAreaIsEmpty
                                    },
                                {
                                    "ARP_ORDNER_BEZ",
                                    this
                                        .AddDependentFieldsWhenFolderIsGiven
                                    },
                                {
                                    "ARP_ORDNER_BEZ" + "_" + EmptyToken,
                                    this
                                        .AddDependentFieldsWhenFolderIsEmpty
                                    },
                                {
                                    "ARP_REGISTER_BEZ",
                                    this
                                        .AddDependentFieldsWhenRegisterIsGiven
                                    },
                                {
                                    "ARP_REGISTER_BEZ" + "_" + EmptyToken,
                                    this
                                        .AddDependentFieldsWhenRegisterIsEmpty
                                    }
                            };
                }

                return _filingPlanStrategies;
            }
        }

        private Framework.Collections.HierarchicalCollection CreateHierarchicalCollection()
        {
            return new Framework.Collections.HierarchicalCollection();
        }

        /// <summary>
        /// Groups tree level 0 (areas) and level 1 (folders) by their "Name" column. Register level
        /// 2 gets no grouping entry. The levels follow the nesting order used in CreateFilingPlan.
        /// </summary>
        private void CreateGroupingInfoForFilingPlan(IDictionary<int, string[]> groupingInfos)
        {
            if (groupingInfos == null)
            {
                throw new ArgumentNullException("groupingInfos", "NO grouping-infos given!");
            }

            groupingInfos.Add(
               0,
               new[]
                {
                    "Name"
                });

            groupingInfos.Add(
              1,
              new[]
                {
                    "Name"
                });
        }

        /// <summary>
        /// Builds the display item for one node in the tree. ElementType is stored as the enum
        /// name, for example "Folder", which GetElementTypeFromHierarchicalDataItem later parses
        /// back. An area is required for every level, because the null check on area comes before
        /// the switch. Only the object for the requested level is read.
        /// </summary>
        private MultiIndexHierarchicalDataItem CreateHierarchicalDataItem(
            IArea area,
            IFolder folder,
            IRegister register,
            DmsFilingPlanObjectType elementType)
        {
            if (area == null)
            {
                throw new ArgumentNullException("area", "NO area given!");
            }

            var result = new MultiIndexHierarchicalDataItem { ElementType = elementType.ToString() };

            switch (elementType)
            {
                case DmsFilingPlanObjectType.Area:
                    {
                        // The Id becomes the string form of the identifier, and GetHiddenIdField
                        // later copies it into the hidden id field's Value.
                        result.Id = area.Identifier.ToString(CultureInfo.CurrentCulture);
                        // Description is used when it is not null, even if it is empty. Name is
                        // only used when Description is null. Folders and registers always use
                        // Name.
                        result.Name = area.Description ?? area.Name;
                        result.Acl = area.AccessControlList;
                        break;
                    }

                case DmsFilingPlanObjectType.Folder:
                    {
                        if (folder == null)
                        {
                            DmsRecorder.RecordError(
                                Reasons.FAILED,
                                OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanCreateHierarchicalDataItem,
                                TraceCategory.Microparts,
                                "NO folder given for type!");

                            throw new DmsAppComponentsBusinessException("NO folder given for type!");
                        }

                        result.Id = folder.Identifier.ToString(CultureInfo.CurrentCulture);
                        result.Name = folder.Name;
                        result.Acl = folder.AccessControlList;
                        break;
                    }

                case DmsFilingPlanObjectType.Register:
                    {
                        if (register == null)
                        {
                            DmsRecorder.RecordError(
                                Reasons.FAILED,
                                OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanCreateHierarchicalDataItem,
                                TraceCategory.Microparts,
                                "NO register given for type!");

                            throw new DmsAppComponentsBusinessException("NO register given for type!");
                        }

                        result.Id = register.Identifier.ToString(CultureInfo.CurrentCulture);
                        result.Name = register.Name;
                        result.Acl = register.AccessControlList;
                        break;
                    }

                // This branch is reached by Unknown and by any other value outside the three
                // levels. It records and throws, so no item without a level can get into the tree.
                default:
                    {
                        var error = string.Format(
                            CultureInfo.CurrentCulture,
                            "INVALID filing-plan-type {0}",
                            elementType);

                        DmsRecorder.RecordError(
                            Reasons.FAILED,
                            OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanCreateHierarchicalDataItem,
                            TraceCategory.Microparts,
                            error);

                        throw new DmsAppComponentsBusinessException(
                            error);
                    }
            }

            return result;
        }

        /// <summary>
        /// Fills filingPlan with one top-level item per area, the area's folders as its children,
        /// and each folder's registers as their children. The store is read once for areas, once
        /// per area for folders, and once per folder for registers. For example, 3 areas with 2
        /// folders each cause 1 area read, 3 folder reads and 6 register reads.
        /// </summary>
        private void CreateFilingPlan(Framework.Collections.HierarchicalCollection filingPlan)
        {
            if (filingPlan == null)
            {
                throw new ArgumentNullException("filingPlan", @"NO filing-plan given!");
            }

            using (var scope = DmsRecorder.RecordScope(
                                   Reasons.INTERNA,
                                   OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanCreateFilingPlan,
                                   null,
                                   TraceCategory.Microparts,
                                   this))
            {
                try
                {
                    // Both a missing data access and a failed read are raised inside the try, so
                    // they go through the shared catch handling.
                    var areaAccess = this.DataAccessService.AsDataModelAccess<IArea>();

                    if (areaAccess == null)
                    {
                        throw new ArgumentException("area-data-access is <null>!");
                    }

                    var areas = areaAccess.Read();

                    // When Read returns null, this is logged and the plan stays empty. An empty
                    // sequence also leaves the plan empty, but without any log entry.
                    if (areas != null)
                    {
                        foreach (var area in areas)
                        {
                            // The item is created with filingPlan as its parent collection before
                            // it is added to that collection. The tree later uses these parent
                            // links to fill the higher-level fields.
                            var hierarchicalCollectionItem = this.MapDomainObjectToCollectionItem(
                                filingPlan,
                                area,
                                null,
                                null,
                                DmsFilingPlanObjectType.Area);

                            filingPlan.Add(hierarchicalCollectionItem);

                            // Now select all folders for the respective area!
                            this.AddFoldersForArea(hierarchicalCollectionItem.Children, area);
                        }
                    }
                    else
                    {
                        scope.RecordInformation("NO areas in datastore!");
                    }
                }
                catch (Exception exception)
                {
                    // Failures from the nested folder and register loading already arrive as
                    // business exceptions and are rethrown unchanged. The "Error first level:
                    // area" wrapper is only applied to failures raised directly at this level.
                    if (exception.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(
                        Reasons.FAILED,
                        OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanCreateFilingPlan,
                        TraceCategory.Microparts,
                        exception);

                    if (exception.IsOfType<DmsAppComponentsBusinessException>())
                    {
                        throw;
                    }

                    throw new DmsAppComponentsBusinessException(
                        "Error first level: area",
                        exception);
                }
            }
        }

        /// <summary>
        /// Creates a tree item tied to parentCollection and fills its Data for the given level. It
        /// does not add the item to the collection; callers do that. If CreateHierarchicalDataItem
        /// throws because an object is missing, no item is created at all.
        /// </summary>
        private Framework.Collections.HierarchicalCollectionItem MapDomainObjectToCollectionItem(
            Framework.Collections.HierarchicalCollection parentCollection,
            IArea area,
            IFolder folder,
            IRegister register,
            DmsFilingPlanObjectType elementType)
        {
            return new Framework.Collections.HierarchicalCollectionItem(parentCollection)
                       {
                           Data = this.CreateHierarchicalDataItem(
                                    area,
                                    folder,
                                    register,
                                    elementType)
                       };
        }

        /// <summary>
        /// Adds every folder whose area identifier matches area's identifier to parentCollection,
        /// and then loads each folder's registers underneath it. It uses the same catch pattern as
        /// CreateFilingPlan, wrapping failures as "Error folder-access" unless they are already
        /// business exceptions.
        /// </summary>
        private void AddFoldersForArea(Framework.Collections.HierarchicalCollection parentCollection, IArea area)
        {
            if (parentCollection == null)
            {
                throw new ArgumentNullException("parentCollection", "NO parent-collection given!");
            }

            if (area == null)
            {
                throw new ArgumentNullException("area", "NO area given!");
            }

            using (var scope = DmsRecorder.RecordScope(
                                   Reasons.INTERNA,
                                   OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddFoldersForArea,
                                   area.Name,
                                   TraceCategory.Microparts,
                                   this))
            {
                try
                {
                    var folderAccess = this.DataAccessService.AsDataModelAccess<IFolder>();

                    if (folderAccess == null)
                    {
                        throw new ArgumentException("NO data-access for folders!");
                    }

                    // Folders are matched to their area by comparing identifiers, not by object
                    // identity.
                    var folders = folderAccess.Read(folder => folder.Area.Identifier == area.Identifier);

                    if (folders != null)
                    {
                        foreach (var folder in folders)
                        {
                            // area is passed along even for folder items because
                            // CreateHierarchicalDataItem throws when area is null, whatever the
                            // level.
                            var hierarchicalCollectionItem = this.MapDomainObjectToCollectionItem(
                                parentCollection,
                                area,
                                folder,
                                null,
                                DmsFilingPlanObjectType.Folder);

                            parentCollection.Add(hierarchicalCollectionItem);

                            // now select all registers for respective folder!
                            this.AddRegistersForFolder(hierarchicalCollectionItem.Children, area, folder);
                        }
                    }
                    else
                    {
                        // A null read result is logged. An area without folders still stays in the
                        // tree, just without children.
                        scope.RecordInformation("NO folders for area {0}", area.Identifier);
                    }
                }
                catch (Exception exception)
                {
                    if (exception.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(
                        Reasons.FAILED,
                        OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddFoldersForArea,
                        TraceCategory.Microparts,
                        exception);

                    if (exception.IsOfType<DmsAppComponentsBusinessException>())
                    {
                        throw;
                    }

                    throw new DmsAppComponentsBusinessException(
                        "Error folder-access",
                        exception);
                }
            }
        }

        /// <summary>
        /// Adds the registers of one folder as leaf items. Area and folder must both be non-null,
        /// because CreateHierarchicalDataItem checks area first and a register item is built with
        /// both passed in.
        /// </summary>
        private void AddRegistersForFolder(
            Framework.Collections.HierarchicalCollection parentCollection,
            IArea area,
            IFolder folder)
        {
            if (parentCollection == null)
            {
                throw new ArgumentNullException("parentCollection", "NO parent-collection given!");
            }

            if (area == null)
            {
                throw new ArgumentNullException("area", "NO area given!");
            }

            if (folder == null)
            {
                throw new ArgumentNullException("folder", "NO folder given!");
            }

            using (var scope = DmsRecorder.RecordScope(
                                   Reasons.INTERNA,
                                   OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddRegistersForFolder,
                                   folder.Name,
                                   TraceCategory.Microparts,
                                   this))
            {
                try
                {
                    var registerAccess = this.DataAccessService.AsDataModelAccess<IRegister>();

                    if (registerAccess == null)
                    {
                        throw new ArgumentException("NO data-access for registers!");
                    }

                    // Registers are matched to their folder by identifier only. Each folder is
                    // queried separately, so a register appears only under the folder it
                    // references.
                    var registers =
                        registerAccess.Read(
                            register => register.Folder.Identifier == folder.Identifier);

                    if (registers != null)
                    {
                        foreach (var register in registers)
                        {
                            var hierarchicalCollectionItem = this.MapDomainObjectToCollectionItem(
                                parentCollection,
                                area,
                                folder,
                                register,
                                DmsFilingPlanObjectType.Register);

                            parentCollection.Add(hierarchicalCollectionItem);
                        }
                    }
                    else
                    {
                        scope.RecordInformation("NO registers for folder {0}", folder.Identifier);
                    }
                }
                catch (Exception exception)
                {
                    if (exception.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(
                        Reasons.FAILED,
                        OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddRegistersForFolder,
                        TraceCategory.Microparts,
                        exception);

                    if (exception.IsOfType<DmsAppComponentsBusinessException>())
                    {
                        throw;
                    }

                    throw new DmsAppComponentsBusinessException(
                        "Error register-access",
                        exception);
                }
            }
        }

        /// <summary>
        /// Builds the picker caption, hint icon and hint text from resources. The hint names the
        /// field being edited and the other two levels. For example, for ARP_ORDNER_BEZ the two
        /// other levels are "Bereich" and "Register".
        /// </summary>
        private MultiIndexHierarchicalDataPresentationInfo CreatePresentationInfoForField(MultiIndexField field)
        {
            GuardCurrentField(field);

            // Get the caption from a resource file.
            var captionString = ResourceDataManager.Get<string>(
                "Torderel_PeldeRel_AppComponents_Microparts_MultiIndex_FilingPlan_Caption",
                "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");

            // The resource text stores a line break as the two characters backslash and n. This
            // step turns them into a real newline, so "A\nB" is shown on two lines.
            if (!string.IsNullOrEmpty(captionString))
            {
                captionString = captionString.Replace(@"\n", "\n");
            }

            // Get the severity-icon from a resource file.
            var hintImage = ResourceDataManager.Get<Bitmap>(
                "SI_Information_32x32",
                "Torderel.PeldeRel.AppComponents.Microparts.Resources.Image");

            var hintText = ResourceDataManager.Get<string>(
                "Torderel_PeldeRel_AppComponents_Microparts_MultiIndex_FilingPlan_Hint",
                "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");

            // A null or empty hint is passed through without formatting. Otherwise, the text is
            // used as a composite format with {0} display name, {1} physical name, {2} and {3} the
            // two other levels. A field that is none of the three leaves both level names null,
            // and they format as empty text. A resource using placeholders above {3} makes
            // string.Format throw FormatException.
            if (!string.IsNullOrEmpty(hintText))
            {
                string container1 = null;
                string container2 = null;

                if (string.Equals(field.PhysicalName, "ARP_BEREICH_BEZ", StringComparison.Ordinal))
                {
                    container1 = "Ordner";
                    container2 = "Register";
                }
                else
                {
                    if (string.Equals(field.PhysicalName, "ARP_ORDNER_BEZ", StringComparison.Ordinal))
                    {
                        container1 = "Bereich";
                        container2 = "Register";
                    }
                    else
                    {
                        if (string.Equals(field.PhysicalName, "ARP_REGISTER_BEZ", StringComparison.Ordinal))
                        {
                            container1 = "Bereich";
                            container2 = "Ordner";
                        }
                    }
                }

                hintText = string.Format(
                    CultureInfo.CurrentCulture,
                    hintText,
                    field.DisplayName,
                    field.PhysicalName,
                    container1,
                    container2);
            }

            return new MultiIndexHierarchicalDataPresentationInfo
                       {
                           Caption = captionString,
                           HintSeverity = hintImage,
                           HintText = hintText
                       };
        }

        /// <summary>
        /// Converts the stored ElementType string back to the enum. Enum.IsDefined with a string
        /// only matches declared names and is case-sensitive, so "Folder" parses while "folder" or
        /// a numeric string such as "1" yields Unknown. A null item throws, but an empty
        /// ElementType returns Unknown.
        /// </summary>
        private DmsFilingPlanObjectType GetElementTypeFromHierarchicalDataItem(MultiIndexHierarchicalDataItem dataItem)
        {
            var result = DmsFilingPlanObjectType.Unknown;

            if (dataItem == null)
            {
                throw new ArgumentNullException("dataItem", "NO data-item given!");
            }

            if (!string.IsNullOrEmpty(dataItem.ElementType))
            {
                if (Enum.IsDefined(typeof(DmsFilingPlanObjectType), dataItem.ElementType))
                {
                    result =
                        (DmsFilingPlanObjectType)
                        Enum.Parse(typeof(DmsFilingPlanObjectType), dataItem.ElementType);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the field's hierarchical item after checking that it exists and has a non-empty
        /// Name. Both failures throw ArgumentException, which GetValueFieldGroup wraps.
        /// </summary>
        private MultiIndexHierarchicalDataItem GuardHierarchicalDataItem(MultiIndexValueField currentField)
        {
            GuardCurrentField(currentField);

            var dataItem = currentField.HierarchicalDataObject;

            if (dataItem == null)
            {
                throw new ArgumentException("NO hierarchical data-item given (<null>");
            }

            if (string.IsNullOrEmpty(dataItem.Name))
            {
                throw new ArgumentException("NO <name> given for hierarchical-data-item!");
            }

            return dataItem;
        }

        /// <summary>
        /// A fresh group with an empty List is created on every call, so strategies never add to a
        /// group that was returned earlier. The List type is what makes the ICollection cast in the
        /// strategies succeed.
        /// </summary>
        private MultiIndexValueFieldGroup CreateBasicFilingPlanFieldsGroup()
        {
            return new MultiIndexValueFieldGroup
            {
                GroupName = GroupName,
                ValueFields = new List<MultiIndexValueField>(),
                ReplaceExistingGroup = true
            };
        }

        /// <summary>
        /// Builds the table key from the field and the item's emptiness. For example,
        /// ARP_REGISTER_BEZ with a real item yields "ARP_REGISTER_BEZ", and with an empty item
        /// yields "ARP_REGISTER_BEZ_$EMPTY$".
        /// </summary>
        private string MakeStrategyKey(MultiIndexValueField field, MultiIndexHierarchicalDataItem dataItem)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given!");
            }

            if (dataItem == null)
            {
                throw new ArgumentNullException("dataItem", "NO data-item given!");
            }

            string result;

            if (MultiIndexHierarchicalDataItem.IsEmptyDataItem(dataItem))
            {
                // "{0}_{1}" produces the same text as the name + "_" + EmptyToken concatenation
                // used in FilingPlanStrategies. The two must stay identical for the lookup to hit.
                result = string.Format(CultureInfo.CurrentCulture, "{0}_{1}", field.PhysicalName, EmptyToken);
            }
            else
            {
                result = field.PhysicalName;
            }

            return result;
        }

        /// <summary>
        /// Returns the delegate registered for strategyKey, or null when there is none.
        /// GetValueFieldGroup never passes a null or empty key here, because it checks the key
        /// first.
        /// </summary>
        private Action<MultiIndexValueFieldGroup, MultiIndexValueField, MultiIndexHierarchicalDataItem,
            IReadOnlyDictionary<string, MultiIndexValueField>> GetStrategyForKey(string strategyKey)
        {
            Action<MultiIndexValueFieldGroup, MultiIndexValueField, MultiIndexHierarchicalDataItem,
                IReadOnlyDictionary<string, MultiIndexValueField>> result = null;

            if (this.FilingPlanStrategies.ContainsKey(strategyKey))
            {
                result = this.FilingPlanStrategies[strategyKey];
            }

            return result;
        }

        /// <summary>
        /// Moves one level up the tree through Parent and writes that parent's Name into the
        /// field's Value and ValueObject. It also links the field to the parent item. For example,
        /// given a register item, the folder field receives the folder's name. If there is no
        /// parent, the field is left untouched and null is returned.
        /// </summary>
        private MultiIndexHierarchicalDataItem SetParentDataItemValue(
            MultiIndexHierarchicalDataItem currentDataItem,
            MultiIndexValueField currentValueField)
        {
            if (currentDataItem == null)
            {
                throw new ArgumentNullException("currentDataItem", "NO currentDataItem given!");
            }

            if (currentValueField == null)
            {
                throw new ArgumentNullException("currentValueField", "NO currentValueField given!");
            }

            var result = currentDataItem.Parent;

            if (result != null)
            {
                currentValueField.Value = result.Name;
                currentValueField.ValueObject = result.Name;
                currentValueField.HierarchicalDataObject = result;
            }

            return result;
        }

        /// <summary>
        /// Adds field to fieldsCollection. A null field or collection throws ArgumentNullException
        /// instead of being skipped, so every strategy either adds all of its fields or stops with
        /// an exception.
        /// </summary>
        private void AddValueFieldWhenValid(MultiIndexValueField field, ICollection<MultiIndexValueField> fieldsCollection)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given");
            }

            if (fieldsCollection == null)
            {
                throw new ArgumentNullException("fieldsCollection", "NO fields-collection given!");
            }

            fieldsCollection.Add(field);
        }

        /// <summary>
        /// Removes every value-related property from the field. PhysicalName, DisplayName and
        /// Hidden stay as they are, so the field can still be placed in the group as an empty
        /// entry.
        /// </summary>
        private void ClearValueField(MultiIndexValueField theField)
        {
            if (theField == null)
            {
                throw new ArgumentNullException("theField", "NO theField given!");
            }

            theField.Value = null;
            theField.ValueObject = null;
            theField.DataObject = null;
            theField.HierarchicalDataObject = null;
        }

        /// <summary>
        /// Creates a new hidden field that carries an item's Id under the given physical name. With
        /// a null item, Value and ValueObject take the Id of a freshly constructed item, while
        /// HierarchicalDataObject stays null. Strategies use this to send an id field for a level
        /// that has just been cleared.
        /// </summary>
        private MultiIndexValueField GetHiddenIdField(string physicalName, MultiIndexHierarchicalDataItem dataItem)
        {
            // An empty string is rejected with ArgumentNullException as well, not only null.
            if (string.IsNullOrEmpty(physicalName)) 
            {
                throw new ArgumentNullException("physicalName", "NO physical-name given!");
            }

            MultiIndexHierarchicalDataItem theItem;

            if (dataItem == null)
            {
                theItem = new MultiIndexHierarchicalDataItem();
            }
            else
            {
                theItem = dataItem;
            }

            return new MultiIndexValueField
                   {
                       PhysicalName = physicalName,
                       DisplayName = NameOfIdField,
                       Value = theItem.Id,
                       ValueObject = theItem.Id,
                       HierarchicalDataObject = dataItem,
                       Hidden = true
                   };
        }

        #region strategies

        /// <summary>
        /// Handles a picked area. The group receives, in this order: the area name, the area id,
        /// the cleared folder name, an empty folder id, the cleared register name, and an empty
        /// register id. The lower levels are cleared so that a folder or register picked under the
        /// previous area does not remain.
        /// </summary>
        private void AddDependentFieldsWhenAreaIsGiven(
      MultiIndexValueFieldGroup fieldGroup,
      MultiIndexValueField field,
      MultiIndexHierarchicalDataItem dataItem,
      IReadOnlyDictionary<string, MultiIndexValueField> valueFieldsList)
        {
            if (fieldGroup == null)
            {
                throw new ArgumentNullException("fieldGroup", "NO fieldGroup given!");
            }

            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given!");
            }

            if (dataItem == null)
            {
                throw new ArgumentNullException("dataItem", "NO dataItem given!");
            }

            using (var scope = DmsRecorder.RecordScope(
                                   Reasons.INTERNA,
                                   OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddDependentFieldsWhenAreaIsGiven,
                                   null,
                                   TraceCategory.Microparts,
                                   this))
            {
                // ValueFields is only filled when it implements ICollection. Otherwise nothing is
                // added and the group goes back empty. The group from
                // CreateBasicFilingPlanFieldsGroup always holds a List, so the cast succeeds for
                // it.
                var fieldsCollection = fieldGroup.ValueFields as ICollection<MultiIndexValueField>;

                if (fieldsCollection != null)
                {
                    // Only Value is updated here. ValueObject and HierarchicalDataObject keep
                    // whatever the dialog set on this field.
                    field.Value = dataItem.Name;

                    fieldsCollection.Add(field);

                    var hiddenAreaIdKey = this.GetHiddenIdField("ARP_BEREICH_ID", dataItem);

                    this.AddValueFieldWhenValid(hiddenAreaIdKey, fieldsCollection);

                    // Whatever GetDependentField returns goes straight into ClearValueField, which
                    // throws ArgumentNullException on null. valueFieldsList must therefore supply
                    // both the folder field and the register field.
                    var dependentField = this.GetDependentField("ARP_ORDNER_BEZ", valueFieldsList);

                    this.ClearValueField(dependentField);

                    this.AddValueFieldWhenValid(dependentField, fieldsCollection);

                    var hiddenFolderIdKey = this.GetHiddenIdField("ARP_ORDNER_ID", null);

                    this.AddValueFieldWhenValid(hiddenFolderIdKey, fieldsCollection);

                    dependentField = this.GetDependentField("ARP_REGISTER_BEZ", valueFieldsList);

                    this.ClearValueField(dependentField);

                    this.AddValueFieldWhenValid(dependentField, fieldsCollection);

                    var hiddenRegisterIdKey = this.GetHiddenIdField("ARP_REGISTER_ID", null);

                    this.AddValueFieldWhenValid(hiddenRegisterIdKey, fieldsCollection);

                    scope.RecordInformation("fields added!");
                }
            }
        }

        /// <summary>
        /// Handles a cleared area by only showing a message. No fields are added, so
        /// GetValueFieldGroup returns the group with an empty ValueFields list.
        /// </summary>
        private void AddDependentFieldsWhenAreaIsEmpty(
            MultiIndexValueFieldGroup fieldGroup,
            MultiIndexValueField field,
            MultiIndexHierarchicalDataItem dataItem,
            IReadOnlyDictionary<string, MultiIndexValueField> valueFieldsList)
        {
            if (fieldGroup == null)
            {
                throw new ArgumentNullException("fieldGroup", "NO fieldGroup given!");
            }

            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given!");
            }

            if (dataItem == null)
            {
                throw new ArgumentNullException("dataItem", "NO dataItem given!");
            }

            using (DmsRecorder.RecordScope(
                       Reasons.INTERNA,
                       OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddDependentFieldsWhenAreaIsEmpty,
                       null,
                       TraceCategory.Microparts,
                       this))
            {
                // Watch out: this is not a real event with an error...!
                MessageManager.Show("DMS89510");
            }
        }

        /// <summary>
        /// Handles a picked folder. It fills the area name and id from the folder item's parent,
        /// sets the folder name and id, and clears the register. For example, folder F under area A
        /// gives: A's name, A's id, F's name, F's id, an empty register name, and an empty register
        /// id.
        /// </summary>
        private void AddDependentFieldsWhenFolderIsGiven(
            MultiIndexValueFieldGroup fieldGroup,
            MultiIndexValueField field,
            MultiIndexHierarchicalDataItem dataItem,
            IReadOnlyDictionary<string, MultiIndexValueField> valueFieldsList)
        {
            if (fieldGroup == null)
            {
                throw new ArgumentNullException("fieldGroup", "NO fieldGroup given!");
            }

            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given!");
            }

            if (dataItem == null)
            {
                throw new ArgumentNullException("dataItem", "NO dataItem given!");
            }

            using (var scope = DmsRecorder.RecordScope(
                                   Reasons.INTERNA,
                                   OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddDependentFieldsWhenFolderIsGiven,
                                   null,
                                   TraceCategory.Microparts,
                                   this))
            {
                var fieldsCollection = fieldGroup.ValueFields as ICollection<MultiIndexValueField>;

                if (fieldsCollection != null)
                {
                    var areaFiled = this.GetDependentField("ARP_BEREICH_BEZ", valueFieldsList);

                    // If the folder item has no parent, the area field keeps its old value. The
                    // hidden area id is then built from a placeholder item, because parentDataItem
                    // is null.
                    var parentDataItem = this.SetParentDataItemValue(dataItem, areaFiled);

                    this.AddValueFieldWhenValid(areaFiled, fieldsCollection);

                    var hiddenAreaIdKey = this.GetHiddenIdField("ARP_BEREICH_ID", parentDataItem);

                    this.AddValueFieldWhenValid(hiddenAreaIdKey, fieldsCollection);

                    field.Value = dataItem.Name;

                    this.AddValueFieldWhenValid(field, fieldsCollection);

                    var hiddenFolderIdKey = this.GetHiddenIdField("ARP_ORDNER_ID", dataItem);

                    this.AddValueFieldWhenValid(hiddenFolderIdKey, fieldsCollection);

                    var dependentField = this.GetDependentField("ARP_REGISTER_BEZ", valueFieldsList);

                    this.ClearValueField(dependentField);

                    this.AddValueFieldWhenValid(dependentField, fieldsCollection);

                    var hiddenRegisterIdKey = this.GetHiddenIdField("ARP_REGISTER_ID", null);

                    this.AddValueFieldWhenValid(hiddenRegisterIdKey, fieldsCollection);

                    scope.RecordInformation("fields added!");
                }
            }
        }

        /// <summary>
        /// Handles a cleared folder. It clears the folder and register names and sends empty ids
        /// for both. The area fields are not part of this group, so the area selection is left
        /// alone.
        /// </summary>
        private void AddDependentFieldsWhenFolderIsEmpty(
            MultiIndexValueFieldGroup fieldGroup,
            MultiIndexValueField field,
            MultiIndexHierarchicalDataItem dataItem,
            IReadOnlyDictionary<string, MultiIndexValueField> valueFieldsList)
        {
            if (fieldGroup == null)
            {
                throw new ArgumentNullException("fieldGroup", "NO fieldGroup given!");
            }

            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given!");
            }

            if (dataItem == null)
            {
                throw new ArgumentNullException("dataItem", "NO dataItem given!");
            }

            using (var scope = DmsRecorder.RecordScope(
                                   Reasons.INTERNA,
                                   OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddDependentFieldsWhenFolderIsEmpty,
                                   null,
                                   TraceCategory.Microparts,
                                   this))
            {
                var fieldsCollection = fieldGroup.ValueFields as ICollection<MultiIndexValueField>;

                if (fieldsCollection != null)
                {
                    var dependentField = this.GetDependentField("ARP_ORDNER_BEZ", valueFieldsList);

                    this.ClearValueField(dependentField);

                    this.AddValueFieldWhenValid(dependentField, fieldsCollection);

                    var hiddenFolderIdKey = this.GetHiddenIdField("ARP_ORDNER_ID", null);

                    this.AddValueFieldWhenValid(hiddenFolderIdKey, fieldsCollection);

                    dependentField = this.GetDependentField("ARP_REGISTER_BEZ", valueFieldsList);

                    this.ClearValueField(dependentField);

                    this.AddValueFieldWhenValid(dependentField, fieldsCollection);

                    var hiddenRegisterIdKey = this.GetHiddenIdField("ARP_REGISTER_ID", null);

                    this.AddValueFieldWhenValid(hiddenRegisterIdKey, fieldsCollection);

                    scope.RecordInformation("fields added!");
                }
            }
        }

        /// <summary>
        /// Handles a picked register. It takes two Parent steps: register to folder, then folder to
        /// area. Those names fill the folder and area fields. For example, register R in folder F
        /// in area A yields the fields A, A's id, F, F's id, R, R's id. Every id field is computed
        /// before anything is added to the group.
        /// </summary>
        private void AddDependentFieldsWhenRegisterIsGiven(
                   MultiIndexValueFieldGroup fieldGroup,
                   MultiIndexValueField field,
                   MultiIndexHierarchicalDataItem dataItem,
                   IReadOnlyDictionary<string, MultiIndexValueField> valueFieldsList)
        {
            if (fieldGroup == null)
            {
                throw new ArgumentNullException("fieldGroup", "NO fieldGroup given!");
            }

            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given!");
            }

            if (dataItem == null)
            {
                throw new ArgumentNullException("dataItem", "NO dataItem given!");
            }

            using (var scope = DmsRecorder.RecordScope(
                                   Reasons.INTERNA,
                                   OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddDependentFieldsWhenRegisterIsGiven,
                                   null,
                                   TraceCategory.Microparts,
                                   this))
            {
                var fieldsCollection = fieldGroup.ValueFields as ICollection<MultiIndexValueField>;

                if (fieldsCollection != null)
                {
                    var folderField = this.GetDependentField("ARP_ORDNER_BEZ", valueFieldsList);

                    var parentDataItem = this.SetParentDataItemValue(dataItem, folderField);

                    var hiddenFolderIdKey = this.GetHiddenIdField("ARP_ORDNER_ID", parentDataItem);

                    var areaField = this.GetDependentField("ARP_BEREICH_BEZ", valueFieldsList);

                    // If the register item has no parent, parentDataItem is null at this point.
                    // SetParentDataItemValue then throws ArgumentNullException, so a register item
                    // must have a folder parent.
                    parentDataItem = this.SetParentDataItemValue(parentDataItem, areaField);

                    var hiddenAreaIdKey = this.GetHiddenIdField("ARP_BEREICH_ID", parentDataItem);

                    var hiddenRegisterIdKey = this.GetHiddenIdField("ARP_REGISTER_ID", dataItem);

                    // Add in the correct order (..., owner / ...):

                    this.AddValueFieldWhenValid(areaField, fieldsCollection);

                    // The id fields follow their name fields level by level, in the same area,
                    // folder, register order that the other strategies use.
                    this.AddValueFieldWhenValid(hiddenAreaIdKey, fieldsCollection);

                    this.AddValueFieldWhenValid(folderField, fieldsCollection);

                    this.AddValueFieldWhenValid(hiddenFolderIdKey, fieldsCollection);

                    field.Value = dataItem.Name;

                    this.AddValueFieldWhenValid(field, fieldsCollection);

                    this.AddValueFieldWhenValid(hiddenRegisterIdKey, fieldsCollection);

                    scope.RecordInformation("fields added!");
                }
            }
        }

        /// <summary>
        /// Handles a cleared register. Only the register name is cleared and an empty register id
        /// is sent. The area and folder fields are not included, so they keep their values.
        /// </summary>
        private void AddDependentFieldsWhenRegisterIsEmpty(
            MultiIndexValueFieldGroup fieldGroup,
            MultiIndexValueField field,
            MultiIndexHierarchicalDataItem dataItem,
            IReadOnlyDictionary<string, MultiIndexValueField> valueFieldsList)
        {
            if (fieldGroup == null)
            {
                throw new ArgumentNullException("fieldGroup", "NO fieldGroup given!");
            }

            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given!");
            }

            if (dataItem == null)
            {
                throw new ArgumentNullException("dataItem", "NO dataItem given!");
            }

            using (var scope = DmsRecorder.RecordScope(
                                   Reasons.INTERNA,
                                   OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddDependentFieldsWhenFolderIsEmpty,
                                   null,
                                   TraceCategory.Microparts,
                                   this))
            {
                var fieldsCollection = fieldGroup.ValueFields as ICollection<MultiIndexValueField>;

                if (fieldsCollection != null)
                {
                    var dependentField = this.GetDependentField("ARP_REGISTER_BEZ", valueFieldsList);

                    this.ClearValueField(dependentField);

                    this.AddValueFieldWhenValid(dependentField, fieldsCollection);

                    var hiddenRegisterIdKey = this.GetHiddenIdField("ARP_REGISTER_ID", null);

                    this.AddValueFieldWhenValid(hiddenRegisterIdKey, fieldsCollection);

                    scope.RecordInformation("fields added!");
                }
            }
        }

        #endregion strategies

        #region members

        /// <summary>
        /// Backing store for FilingPlanStrategies. It is null until the property is first read.
        /// </summary>
        private IDictionary<string, Action<MultiIndexValueFieldGroup, MultiIndexValueField,
                MultiIndexHierarchicalDataItem,
                IReadOnlyDictionary<string, MultiIndexValueField>>> _filingPlanStrategies;

        #endregion members

        #endregion private

        #endregion methods
    }
}
