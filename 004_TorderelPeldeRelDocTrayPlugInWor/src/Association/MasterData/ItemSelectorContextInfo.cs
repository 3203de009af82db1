/*
 * Carries the setup for an item selection dialog: the list of items to choose from, the current
 * selection, the item type and three titles. The getters return exactly the references last given
 * to the setters, without copying, and return null until a setter has been called, so callers
 * share the lists with whoever filled them.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData
{
    #region Using

    using System;
    using System.Collections.Generic;

    using PeldeRel.DocTrayPlugIn.Data.Dms;

    #endregion

    /// <summary>
    /// Info to provide extended ItemSelector context.
    /// </summary>
    public sealed class ItemSelectorContextInfo
    {
        #region Fields

        /// <summary>
        /// Stores the data list.
        /// </summary>
        private IList<IIdentifier> _dataList;

        /// <summary>
        /// Stores the current selection.
        /// </summary>
        private IList<IIdentifier> _currentSelection;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Type of IIdentifier instance of the item selector.<br/>
        /// This might differ from ListArg as the List may hold Derived Types!
        /// </summary>
        public Type DataType { get; set; }
        #endregion

        #region Members

        /// <summary>
        /// Sets the data list.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        public void SetDataList(IList<IIdentifier> value)
        {
            // Replaces the reference; a list changed later by its owner is seen through
            // GetDataList.
            this._dataList = value;
        }

        /// <summary>
        /// Gets the data list.
        /// </summary>
        /// <returns>
        /// The <see cref="IList{IIdentifier}"/>.
        /// </returns>
        public IList<IIdentifier> GetDataList()
        {
            return this._dataList;
        }

        /// <summary>
        /// Sets the current selection.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        public void SetCurrentSelection(IList<IIdentifier> value)
        {
            // Stored the same way as the data list; the selection is not checked against it.
            this._currentSelection = value;
        }

        /// <summary>
        /// Gets the current selection.
        /// </summary>
        /// <returns>
        /// The <see cref="IList{IIdentifier}"/>.
        /// </returns>
        public IList<IIdentifier> GetCurrentSelection()
        {
            return this._currentSelection;
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the existing data title.
        /// </summary>
        public string ExistingDataTitle { get; set; }

        /// <summary>
        /// Gets or sets the selected data title.
        /// </summary>
        public string SelectedDataTitle { get; set; }

        #endregion
    }
}
