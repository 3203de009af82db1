/*
 * Defines a pluggable part of the index form: each extender brings its own view type and
 * configuration key, stores and restores index data as string dictionaries, validates, and saves
 * against a document Guid.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    using global::PeldeRel.Dokumentekorb.Data;
    using Torderel.Framework.Extenders;
    using Torderel.Framework.Messages;
    using Torderel.Framework.Validation;
    using Torderel.PeldeRel.DocTrayPlugIn.Business;
    using Torderel.PeldeRel.DocTrayPlugIn.Phantasy;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    public interface IIndexMaskPresentationExtender : IExtender, INotifyPropertyChanged
    {
        #region Properties

        string Key { get; }

        Type SmartPartType { get; }

        /// <summary>
        /// Gets a value indicating whether the extenders view is visible in its own dialog window.
        /// </summary>
        /// <value><c>true</c> if extenders view is visible; otherwise, <c>false</c>.</value>
        bool Visible { get; }
        
        string MaskConfigurationKey { get;set; }

        #endregion Properties

        #region Methods

        bool SetValueByRule(string property, object value);

        void CreateNewIndexData();

        IDictionary<string, string> StoreIndexData();

        /// <summary>
        /// Restoring is split into PrepareRestoreIndexData, RestoreIndexData with a dictionary
        /// shaped like the one StoreIndexData returns, and FinishRestoreIndexData, named for use in
        /// that order.
        /// </summary>
        void PrepareRestoreIndexData();

        void RestoreIndexData(IDictionary<string, string> indexData);

        void FinishRestoreIndexData();

        IDictionary<string, string> GetArchiveData();

        IValidationResultCollection Validate();

        /// <summary>
        /// Reports success as a bool for the document identified by the Guid.
        /// </summary>
        bool Save(Guid documentGuid);
        #endregion Methods

        void DetermineConfigurationAndVisibility();

        bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue);

        bool ConfirmMessageDisplay(IMessageObject messageObject);
    }
}
