/*
 * Finds, creates, caches and calls the per-field handler objects that the multi-index dialog uses
 * for initial editing data, value groups, hierarchical items and value checks. Each public request
 * first checks the field. It then looks up the field's handler by physical name in a private
 * cache. On a miss, it creates the handler from the type catalog using the field's handler info,
 * adds it to the work item's items and caches it. The handler then receives the request together
 * with the value-field dictionary of the state handler, which is resolved from the work item's
 * services on first use and then kept. Failures are recorded and reach callers as system
 * exceptions or as DmsAppComponentsBusinessException. Reset removes every cached handler from the
 * work item and empties the cache, so later requests create new handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart
{
  /// <summary>
  /// An instance of this class implements the actual microservice
  /// handling the field-handlers for multi-index.
  /// <seealso cref="IDmsMultiIndexFieldHandlerManager" />
  /// <seealso cref="DmsBaseMicropartService" />
  /// </summary>
  [Service(typeof(IDmsMultiIndexFieldHandlerManager))]
  public sealed class DmsMultiIndexFieldHandlerManager :
      DmsBaseMicropartService,
      IDmsMultiIndexFieldHandlerManager
  {
    #region Private data

    /// <summary>
    /// Handlers keyed by the field's physical name, filled only by GetFieldHandlerViaTypeCatalog
    /// and emptied only by Reset. Each entry is also an item of WorkItem.Items, which is why Reset
    /// removes it there before clearing the cache.
    /// </summary>
    private IDictionary<string, IMultiIndexFieldHandler> _fieldHandlersCache;

    /// <summary>
    /// Set lazily by StateHandler. Its ValueFieldDictionary is passed to every handler call, so all
    /// handlers work against the same shared value state.
    /// </summary>
    private IDmsMultiIndexStateHandler _stateHandler;
    #endregion

    #region Interface implementation

    /// <summary>
    /// Requests the initial editing data for the current field.
    /// Use this method to retrieve the data for the current field (control)
    /// that has never been used before (i.e. as it's not completely saved,
    /// so that nothing can be read).
    /// </summary>
    /// <param name="field">The field to get the data for</param>
    /// <returns><see cref="MultiIndexFieldEditingInfo" /> providing the edititing data.</returns>
    public MultiIndexFieldEditingInfo RequestInitialEditingData(
        MultiIndexField field
      )
    {
      // Assigned only inside the try. Every catch path rethrows, so the return below is reached
      // only with a value.
      MultiIndexFieldInitialEditingInfo
          result;

      // The scope brackets the whole request in the trace, and the handler type name is recorded
      // inside it.
      using (var recorderScope = DmsRecorder.RecordScope(
            Reasons.Internal,
            MultiIndexDialogModule.RequestInitialEditingData,
            null, TraceCategory.Microparts,
            this
          ))
      {
        try
        {
          // The guard runs inside the try here, so a null field or an empty physical name goes
          // through the catch handling below instead of escaping directly.
          GuardMultiIndexField(field);

          // The info starts from the field's own data. The handler below fills this same object in
          // place, and it is what the method returns; the handler's call returns nothing.
          result = MultiIndexFieldInitialEditingInfo.FromField(field);
          var
              fieldHandler = GetFieldHandlerFromField(field);
          recorderScope.RecordInformation(fieldHandler != null ? fieldHandler.GetType().Name : "<null>");
          if (fieldHandler != null)
          {
            // The handler receives the shared value-field dictionary from the state handler along
            // with the info it must fill.
            fieldHandler.GetInitialEditingInfo(
                result,
                StateHandler.ValueFieldDictionary
              );
          }
          else
          {
            // The handler can be null only when the catalog type's new instance is not an
            // IMultiIndexFieldHandler. A missing key reference or an unknown catalog key throws
            // earlier, inside GetFieldHandlerViaTypeCatalog.
            throw new DmsAppComponentsBusinessException(
                string.Format(
                    CultureInfo.CurrentCulture,
                    "could not get field-handler for {0}!", // NON-LOCALIZABLE
                    field.PhysicalName
                  )
              );
          }
        }
        catch (Exception ex)
        {
          // System exceptions propagate unchanged and are not recorded.
          if (ex.IsSystemException())
          {
            throw;
          }

          // Every other failure is recorded once here as a programming error, including the
          // business exception thrown just above.
          DmsRecorder.RecordError(
              Reasons.ProgrammingError,
              MultiIndexDialogModule.RequestInitialEditingData,
              TraceCategory.Microparts,
              ex
            );

          // Business exceptions keep their own message. Anything else is wrapped with the original
          // as the inner exception, so apart from system exceptions, callers of this method see
          // only DmsAppComponentsBusinessException.
          if (ex.IsOfType<DmsAppComponentsBusinessException>())
          {
            throw;
          }
          else
          {
            throw new DmsAppComponentsBusinessException(
                "ERROR in RequestInitialEditingData", // NON-LOCALIZABLE
                ex
              );
          }
        }
      }

      return
          result;
    }


    /// <summary>
    /// Requests the initial editing data for the current field by browsing.
    /// Use this method to retrieve the data for the current field (control)
    /// if you want to change the data with the aid of some browsing operation
    /// you have to prepare before the acutal data.
    /// </summary>
    /// <param name="field">The field to get the data for</param>
    /// <returns><see cref="MultiIndexFieldEditingInfo" /> providing the edititing data.</returns>
    public MultiIndexFieldEditingInfo RequestInitialEditingDataByBrowsing
    (
        MultiIndexField field
    )
    {
      MultiIndexFieldInitialEditingInfo
          result;

      using (var recorderScope = DmsRecorder.RecordScope(
            Reasons.Internal,
            MultiIndexDialogModule.RequestInitialEditingData,
            null, TraceCategory.Microparts,
            this
          ))
      {
        try
        {
          GuardMultiIndexField(field);

          result = MultiIndexFieldInitialEditingInfo.FromField(field);

          recorderScope.RecordInformation("Using RequestInitialEditingDataByBrowsing");

          // The handler is created and cached first. The 'as' cast then turns a handler that is
          // not an IMultiIndexBrowsableFieldHandler into null, which ends in the same 'could not
          // get field-handler' exception as a missing handler.
          var
              fieldHandler = GetFieldHandlerFromField(field) as IMultiIndexBrowsableFieldHandler;
          recorderScope.RecordInformation(fieldHandler != null ? fieldHandler.GetType().Name : "<null>");
          if (fieldHandler != null)
          {
            // As in RequestInitialEditingData, the handler fills result in place, here from its
            // browsing preparation and the shared value dictionary.
            fieldHandler.GetInitialEditingInfoByBrowsing(
                result,
                StateHandler.ValueFieldDictionary
              );
          }
          else
          {
            throw new DmsAppComponentsBusinessException(
                string.Format(
                    CultureInfo.CurrentCulture,
                    "could not get field-handler for {0}!", // NON-LOCALIZABLE
                    field.PhysicalName
                  )
              );
          }
        }
        catch (Exception ex)
        {
          // Same handling as in RequestInitialEditingData: system exceptions pass through, all
          // others are recorded, business exceptions are rethrown and any other exception is
          // wrapped.
          if (ex.IsSystemException())
          {
            throw;
          }

          DmsRecorder.RecordError(
              Reasons.ProgrammingError,
              MultiIndexDialogModule.RequestInitialEditingData,
              TraceCategory.Microparts,
              ex
            );

          if (ex.IsOfType<DmsAppComponentsBusinessException>())
          {
            throw;
          }
          else
          {
            throw new DmsAppComponentsBusinessException(
                "ERROR in RequestInitialEditingDataByBrowsing", // NON-LOCALIZABLE
                ex
              );
          }
        }
      }

      return
          result;
    }

    /// <summary>
    /// Resets the initial editing data initially set via RequestInitialEditingDataByBrowsing
    /// in case the operation was finished and the final callback in done as well.
    /// Use this method to reset any data shown for the <paramref name="field" /> after of an operation.
    /// </summary>
    /// <param name="field">The field to get the data for</param>
    /// <returns><see cref="MultiIndexFieldEditingInfo" /> providing the edititing data.</returns>
    public MultiIndexFieldEditingInfo RequestResetInitialEditingData
    (
        MultiIndexField field
    )
    {
      MultiIndexFieldInitialEditingInfo
          result;

      using (var recorderScope = DmsRecorder.RecordScope(
            Reasons.Internal,
            MultiIndexDialogModule.RequestInitialEditingData,
            null, TraceCategory.Microparts,
            this
          ))
      {
        try
        {
          // The guard is again inside the try, so its exceptions are recorded and handled by the
          // catch below.
          GuardMultiIndexField(field);

          result = MultiIndexFieldInitialEditingInfo.FromField(field);

          recorderScope.RecordInformation("Using RequestResetInitialEditingData");

          // This also needs a browsable handler, and a non-browsable one fails with the 'could not
          // get field-handler' exception. The fresh info built from the field is what the handler
          // resets in place.
          var
              fieldHandler = GetFieldHandlerFromField(field) as IMultiIndexBrowsableFieldHandler;
          recorderScope.RecordInformation(fieldHandler != null ? fieldHandler.GetType().Name : "<null>");
          if (fieldHandler != null)
          {
            fieldHandler.ResetInitialEditingInfoForBrowsing(
                result,
                StateHandler.ValueFieldDictionary
              );
          }
          else
          {
            throw new DmsAppComponentsBusinessException(
                string.Format(
                    CultureInfo.CurrentCulture,
                    "could not get field-handler for {0}!", // NON-LOCALIZABLE
                    field.PhysicalName
                  )
              );
          }
        }
        catch (Exception ex)
        {
          // System exceptions pass through; all others are recorded, business exceptions are
          // rethrown and any other exception is wrapped.
          if (ex.IsSystemException())
          {
            throw;
          }

          DmsRecorder.RecordError(
              Reasons.ProgrammingError,
              MultiIndexDialogModule.RequestInitialEditingData,
              TraceCategory.Microparts,
              ex
            );

          if (ex.IsOfType<DmsAppComponentsBusinessException>())
          {
            throw;
          }
          else
          {
            throw new DmsAppComponentsBusinessException(
                "ERROR in RequestInitialEditingDataByBrowsing", // NON-LOCALIZABLE
                ex
              );
          }
        }
      }

      return
          result;
    }


    /// <summary>
    /// Requests the value field group for the current field.
    /// Use this method to retrieve the value-fields for the passed <paramref name="field" />.
    /// </summary>
    /// <param name="field">The field to get the data for</param>
    /// <returns>A <see cref="MultiIndexValueFieldGroup" /> providing the data.</returns>
    public MultiIndexValueFieldGroup RequestFieldGroupForField(
        MultiIndexValueField field
      )
    {
      // The guard runs before the recorder scope and outside the try, because the scope is
      // labelled with field.PhysicalName. Its ArgumentNullException therefore reaches the caller
      // unrecorded and unwrapped.
      GuardMultiIndexField(field);

      MultiIndexValueFieldGroup
          result;

      using (var recorderScope = DmsRecorder.RecordScope(
            Reasons.Internal,
            MultiIndexDialogModule.BusinessRequestFieldGroupForField,
            field.PhysicalName,
            TraceCategory.Microparts,
            this
          ))
      {
        try
        {
          var
              fieldHandler = GetFieldHandlerFromField(field);
          recorderScope.RecordInformation(fieldHandler != null ? fieldHandler.GetType().Name : "<null>");
          if (fieldHandler != null)
          {
            // Unlike the editing requests, the handler builds and returns the group itself. A null
            // return is not rejected; it is traced as '<null>' and handed to the caller.
            result = fieldHandler.GetValueFieldGroup(
                field,
                StateHandler.ValueFieldDictionary
              );
          }
          else
          {
            throw new DmsAppComponentsBusinessException(
                string.Format(
                    CultureInfo.CurrentCulture,
                    "could not get field-handler for {0}!", // NON-LOCALIZABLE
                    field.PhysicalName
                  )
              );
          }
        }
        catch (Exception ex)
        {
          if (ex.IsSystemException())
          {
            throw;
          }

          DmsRecorder.RecordError(
              Reasons.ProgrammingError,
              MultiIndexDialogModule.BusinessRequestFieldGroupForField,
              TraceCategory.Microparts,
              ex
            );

          if (ex.IsOfType<DmsAppComponentsBusinessException>())
          {
            throw;
          }
          else
          {
            throw new DmsAppComponentsBusinessException(
                "ERROR in RequestFieldGroupForField", // NON-LOCALIZABLE
                ex
              );
          }
        }

        // Reached only when the try completes, since every catch path rethrows.
        recorderScope.SetScopeReturnValue(result != null ? "OK" : "<null>");
      }

      return
          result;
    }

    /// <summary>
    /// Requests the hierarchical data-item for the current field.
    /// Use this method to retrieve the hierarchical-data for the passed
    /// <paramref name="hierarchicalData" /> and the <paramref name="currentField" />.
    /// </summary>
    /// <param name="currentField">The field to get the data for.</param>
    /// <param name="hierarchicalData">The current hierarchical-data.</param>
    /// <returns>A <see cref="MultiIndexHierarchicalDataItem" /> providing the data.</returns>
    public MultiIndexHierarchicalDataItem RequestHierarchicalDataItemForField(
        MultiIndexField currentField,
        IBindingList hierarchicalData
      )
    {
      // Stays null when the handler does not implement IMultiIndexHierarchicalDataViewProvider.
      // That case is not treated as an error.
      MultiIndexHierarchicalDataItem
          result = null;

      // The guard is outside the try because the scope below is labelled with the physical name,
      // so a bad field is neither recorded nor wrapped.
      GuardMultiIndexField(currentField);

      using (var recorderScope = DmsRecorder.RecordScope(
            Reasons.Internal,
            MultiIndexDialogModule.BusinessRequestHierarchicalDataItemForField,
            currentField.PhysicalName,
            TraceCategory.Microparts,
            this
          ))
      {
        try
        {
          var
              fieldHandler = GetFieldHandlerFromField(currentField);
          recorderScope.RecordInformation(fieldHandler != null ? fieldHandler.GetType().Name : "<null>");
          if (fieldHandler != null)
          {
            var
                hierarchyFieldHandler = fieldHandler as IMultiIndexHierarchicalDataViewProvider;
            if (hierarchyFieldHandler != null)
            {
              // The third argument is always passed as null from this method. hierarchicalData is
              // passed on unchecked, so null reaches the provider as given.
              result = hierarchyFieldHandler.RequestHierarchicalDataView(
                  currentField,
                  hierarchicalData,
                  null
                );
            }
            else
            {
              // No exception here: the caller gets null, and the trace shows that the handler has
              // no hierarchy support.
              recorderScope.RecordInformation("NO hierarchy-provider");
            }
          }
          else
          {
            throw new DmsAppComponentsBusinessException(
                string.Format(
                    CultureInfo.CurrentCulture,
                    "could not get field-handler for {0}!", // NON-LOCALIZABLE
                    currentField.PhysicalName
                  )
              );
          }
        }
        catch (Exception ex)
        {
          if (ex.IsSystemException())
          {
            throw;
          }

          DmsRecorder.RecordError(
              Reasons.ProgrammingError,
              MultiIndexDialogModule.BusinessRequestHierarchicalDataItemForField,
              TraceCategory.Microparts,
              ex
            );

          if (ex.IsOfType<DmsAppComponentsBusinessException>())
          {
            throw;
          }
          else
          {
            throw new DmsAppComponentsBusinessException(
                "ERROR in RequestHierarchicalDataItemForField", // NON-LOCALIZABLE
                ex
              );
          }
        }

        recorderScope.SetScopeReturnValue(result != null ? "OK" : "<null>");
      }

      return
          result;
    }


    /// <summary>
    /// Requests the field (owning the current <paramref name="dataItem" />) for the current field.
    /// Use this method to retrieve the field holding the specified <paramref name="dataItem" />
    /// for the current field <paramref name="currentField" />.
    /// </summary>
    /// <param name="currentField">The current field for the data-item to get the field for.</param>
    /// <param name="dataItem">The data-item for the field holding it.</param>
    /// <returns>A <see cref="MultiIndexField" /> holding <paramref name="dataItem" />.</returns>
    public MultiIndexField RequestFieldForHierarchicalDataItem(
        MultiIndexField currentField,
        MultiIndexHierarchicalDataItem dataItem
      )
    {
      // Stays null when the handler is not a hierarchy provider or when the provider itself
      // returns null.
      MultiIndexField
          result = null;

      GuardMultiIndexField(currentField);

      // Checked before the scope is opened, because the scope is labelled with dataItem.Name.
      if (dataItem == null)
      {
        throw new ArgumentNullException(
            "dataItem", // NON-LOCALIZABLE
            "NO data-item given!" // NON-LOCALIZABLE
          );
      }

      using (var recorderScope = DmsRecorder.RecordScope(
            Reasons.Internal,
            MultiIndexDialogModule.BusinessRequestFieldForHierarchicalDataItem,
            dataItem.Name,
            TraceCategory.Microparts,
            this
          ))
      {
        try
        {
          var
              fieldHandler = GetFieldHandlerFromField(currentField);
          recorderScope.RecordInformation(fieldHandler != null ? fieldHandler.GetType().Name : "<null>");
          if (fieldHandler != null)
          {
            var
                hierarchyFieldHandler = fieldHandler as IMultiIndexHierarchicalDataViewProvider;
            if (hierarchyFieldHandler != null)
            {
              // The provider decides which field owns the data item. This manager only routes the
              // request through the current field's handler.
              result = hierarchyFieldHandler.RequestFieldForHierarchicalDataItem(
                  currentField,
                  dataItem
                );
            }
            else
            {
              recorderScope.RecordInformation("NO hierarchy-provider");
            }
          }
          else
          {
            throw new DmsAppComponentsBusinessException(
                string.Format(
                    CultureInfo.CurrentCulture,
                    "could not get field-handler for {0}!", // NON-LOCALIZABLE
                    currentField.PhysicalName
                  )
              );
          }
        }
        catch (Exception ex)
        {
          if (ex.IsSystemException())
          {
            throw;
          }

          DmsRecorder.RecordError(
              Reasons.ProgrammingError,
              MultiIndexDialogModule.BusinessRequestFieldForHierarchicalDataItem,
              TraceCategory.Microparts,
              ex
            );

          // Business exceptions, such as the missing-handler case above, are rethrown as they are.
          // Anything else is wrapped with its original as the inner exception.
          if (ex.IsOfType<DmsAppComponentsBusinessException>())
          {
            throw;
          }
          else
          {
            throw new DmsAppComponentsBusinessException(
                "ERROR in RequestFieldForHierarchicalDataItem", // NON-LOCALIZABLE
                ex
              );
          }
        }

        recorderScope.SetScopeReturnValue(result != null ? "OK" : "<null>");
      }

      return
          result;
    }
    #endregion

    #region private properties

    /// <summary>
    /// Holds the cached field-handlers
    /// </summary>
    private IDictionary<string, IMultiIndexFieldHandler> FieldHandlersCache
    {
      get
      {
        // Created on first access so that lookups and Reset always have a dictionary. The field is
        // assigned nowhere else, so after this it is never null.
        if (_fieldHandlersCache == null)
        {
          _fieldHandlersCache = new Dictionary<string, IMultiIndexFieldHandler>();
        }
        return _fieldHandlersCache;
      }
    }

    private IDmsMultiIndexStateHandler StateHandler
    {
      get
      {
        if (_stateHandler == null)
        {
          // Resolved from the work item's services on first use rather than at construction, then
          // reused for every later request.
          _stateHandler = WorkItem.Services.Get<IDmsMultiIndexStateHandler>();
        }

        return _stateHandler;
      }
    }

    #endregion

    #region private methods
    /// <summary>
    /// The shared precondition of every request is a non-null field with a non-empty physical name,
    /// since that name is the cache key and the trace label. Both failures throw
    /// ArgumentNullException with the parameter name 'field'.
    /// </summary>
    private void GuardMultiIndexField(MultiIndexField field)
    {
      if (field == null)
      {
        throw new ArgumentNullException("field", "NO field given!");  // NON-LOCALIZABLE
      }
      if (string.IsNullOrEmpty(field.PhysicalName))
      {
        throw new ArgumentNullException("field", "NO physical-name given!");  // NON-LOCALIZABLE
      }
    }

    /// <summary>
    /// Requests the field-handler for the specified field.
    /// </summary>
    /// <param name="field">The field to get the handler for.</param>
    /// <returns>If not <c>null</c> the field-handler instance for processing the specified field.</returns>
    private IMultiIndexFieldHandler GetFieldHandlerFromField(MultiIndexField field)
    {
      // Checked again here because both lookups below depend on PhysicalName and on the field
      // itself.
      GuardMultiIndexField(field);

      IMultiIndexFieldHandler
          fieldHandler;

      // Only the physical name is compared. Example: the first request for a field named 'A'
      // creates and caches a handler, and a later request for any field named 'A' gets that same
      // handler, even if it carries different handler info.
      fieldHandler = GetFieldHandlerFromCache(field.PhysicalName);
      if (fieldHandler == null)
      {
        // Reached only on a cache miss. The field's FieldHandler info must then be non-null and
        // carry a catalog key reference, or a business or argument exception follows.
        fieldHandler = GetFieldHandlerViaTypeCatalog(field.PhysicalName, field.FieldHandler);
      }

      return
          fieldHandler;
    }

    /// <summary>
    /// Retrieves the field-handler found via the <paramref name="physicalName" /> from the local cache.
    /// </summary>
    /// <remarks>If not found (contained) the result is <c>null</c>.</remarks>
    /// <param name="physicalName">The physical name of the field to be retrieved.</param>
    /// <returns>If not <c>null</c> the field-handler instance found in the cache.</returns>
    private IMultiIndexFieldHandler GetFieldHandlerFromCache(string physicalName)
    {
      IMultiIndexFieldHandler
          result = null;

      if (string.IsNullOrEmpty(physicalName))
      {
        throw new ArgumentNullException("physicalName", "NO physical-name given!"); // NON-LOCALIZABLE
      }

      // ContainsKey before the indexer turns a miss into null instead of a KeyNotFoundException. A
      // cached null cannot occur, because only non-null handlers are added.
      if (FieldHandlersCache.ContainsKey(physicalName))
      {
        result = FieldHandlersCache[physicalName];
      }

      return
          result;
    }

    /// <summary>
    /// Retrieves the field-handler found via the <paramref name="physicalName" /> and its <paramref name="fieldHandlerInfo" />
    /// from the type catalog.
    /// </summary>
    /// <param name="physicalName">The physical name of the field to be retrieved.</param>
    /// <param name="fieldHandlerInfo">The field-handler teaching how to process the field (the type-catalog reference).</param>
    /// <returns>If not <c>null</c> the field-handler instance instanciated via the catalog.</returns>
    private IMultiIndexFieldHandler GetFieldHandlerViaTypeCatalog(
        string physicalName,
        MultiIndexFieldHandler fieldHandlerInfo
      )
    {
      IMultiIndexFieldHandler
          result;

      if (string.IsNullOrEmpty(physicalName))
      {
        throw new ArgumentNullException("physicalName", "NO physical-name given!"); // NON-LOCALIZABLE
      }

      if (fieldHandlerInfo == null)
      {
        throw new ArgumentNullException("fieldHandlerInfo", "NO field-handler-info given!"); // NON-LOCALIZABLE
      }

      // Three outcomes. An empty key reference or an unregistered key throws a business exception.
      // A registered type gives a new instance added to WorkItem.Items with the physical name. If
      // that instance is not an IMultiIndexFieldHandler, the 'as' cast yields null.
      if (!string.IsNullOrEmpty(fieldHandlerInfo.TypeKeyRef))
      {
        var
            instanceType = TypeCatalog.GetRegisteredType(fieldHandlerInfo.TypeKeyRef);
        if (instanceType != null)
        {
          result = WorkItem.Items.AddNew(
              instanceType,
              physicalName
            ) as IMultiIndexFieldHandler;
        }
        else
        {
          throw new DmsAppComponentsBusinessException(
              string.Format(
                  CultureInfo.CurrentCulture,
                  "NO entry (type-info) in type-catalog for '{0}'!", // NON-LOCALIZABLE
                  fieldHandlerInfo.TypeKeyRef
                )
            );
        }
      }
      else
      {
        throw new DmsAppComponentsBusinessException(
            string.Format(
                CultureInfo.CurrentCulture,
                "NO type-catalog-key-reference for '{0}'!", // NON-LOCALIZABLE
                physicalName
              )
          );
      }

      // Only real handlers are cached. A null result is therefore looked up in the catalog again
      // on each later request for the name.
      if (result != null)
      {
        // This Add does not meet a duplicate key on the shown call path, because
        // GetFieldHandlerFromField comes here only after a cache miss for the same name.
        FieldHandlersCache.Add(physicalName, result);
      }

      return
          result;
    }
    #endregion

    #region Implementation of IDmsMultiIndexFieldHandlerManager
    /// <summary>
    /// Returns false both when the validator rejects the value and when the handler does not
    /// implement IMultiIndexFieldValueValidator; the second case is only traced. fieldValue is not
    /// checked and reaches the validator as given, null included.
    /// </summary>
    public bool ValidateFieldValueForField(MultiIndexField field, string fieldValue)
    {
      var
          result = false;

      // The guard is outside the try and before the scope, as in the other requests labelled with
      // the physical name.
      GuardMultiIndexField(field);

      using (var recorderScope = DmsRecorder.RecordScope(
            Reasons.Internal,
            MultiIndexDialogModule.BusinessValidateFieldValueForField,
            field.PhysicalName,
            TraceCategory.Microparts,
            this
          ))
      {
        try
        {
          var
              fieldHandler = GetFieldHandlerFromField(field);
          recorderScope.RecordInformation(fieldHandler != null ? fieldHandler.GetType().Name : "<null>");
          if (fieldHandler != null)
          {
            var
                validationFieldHandler = fieldHandler as IMultiIndexFieldValueValidator;
            if (validationFieldHandler != null)
            {
              result = validationFieldHandler.ValidateValueForField(field, fieldValue);
            }
            else
            {
              recorderScope.RecordInformation("NO validator for {0}", field.PhysicalName);
            }
          }
          else
          {
            throw new DmsAppComponentsBusinessException(
                string.Format(
                    CultureInfo.CurrentCulture,
                    "could not get field-handler for {0}!", // NON-LOCALIZABLE
                    field.PhysicalName
                  )
              );
          }
        }
        catch (Exception ex)
        {
          if (ex.IsSystemException())
          {
            throw;
          }

          DmsRecorder.RecordError(
              Reasons.ProgrammingError,
              MultiIndexDialogModule.BusinessValidateFieldValueForField,
              TraceCategory.Microparts,
              ex
            );

          if (ex.IsOfType<DmsAppComponentsBusinessException>())
          {
            throw;
          }
          else
          {
            throw new DmsAppComponentsBusinessException(
                "ERROR in ValidateFieldValueForField", // NON-LOCALIZABLE
                ex
              );
          }
        }

        // Unlike the object-returning requests, the boolean itself is recorded as the scope's
        // return value.
        recorderScope.SetScopeReturnValue(result);
      }

      return
          result;
    }
    #endregion

    /// <summary>
    /// Resets this instance.
    /// </summary>
    public void Reset()
    {
      using (DmsRecorder.RecordScope(
            Reasons.Internal,
            MultiIndexDialogModule.BusinessFieldHandlerManagerReset,
            null, TraceCategory.Microparts,
            this
          ))
      {
        try
        {
          if (FieldHandlersCache != null)
          {
            if (FieldHandlersCache.Count > 0)
            {
              // Each cached handler is removed from WorkItem.Items, releasing the instances that
              // GetFieldHandlerViaTypeCatalog added there. The work item's item collection is
              // changed, not the dictionary being iterated.
              foreach (var item in FieldHandlersCache)
              {
                try
                {
                  if (item.Value != null)
                  {
                    WorkItem.Items.Remove(item.Value);
                  }
                }
                catch (Exception ex1)
                {
                  // A non-system failure while removing one handler is swallowed unrecorded. The
                  // loop then goes on with the remaining handlers, and the cache is still cleared.
                  if (ex1.IsSystemException())
                  {
                    throw;
                  }
                }
              }
            }
            // After clearing, the next request for any field creates a new handler through the
            // type catalog. The state handler is kept, so shared values survive a Reset.
            FieldHandlersCache.Clear();
          }
        }
        catch (Exception ex)
        {
          if (ex.IsSystemException())
          {
            throw;
          }

          DmsRecorder.RecordError(
              Reasons.ProgrammingError,
              MultiIndexDialogModule.BusinessFieldHandlerManagerReset,
              TraceCategory.Microparts,
              ex
            );

          if (ex.IsOfType<DmsAppComponentsBusinessException>())
          {
            throw;
          }
          else
          {
            throw new DmsAppComponentsBusinessException(
                "ERROR in Reset", // NON-LOCALIZABLE
                ex
              );
          }

        }
      }

    }
  }
}
