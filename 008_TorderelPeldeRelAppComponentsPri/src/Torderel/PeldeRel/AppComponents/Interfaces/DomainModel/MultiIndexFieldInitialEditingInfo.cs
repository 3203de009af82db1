/*
 * Builds the starting editing state for a multi-value index field. FromField creates an instance,
 * stores the field through SetMultiIndexField, then attaches a new, empty DataSet through
 * SetInitialDataSet. The two setters are public and independent of each other, so callers may also
 * build or change an instance step by step. The DataSet name is the only schema the list of values
 * starts with: it has no tables or columns until something fills it.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    using System.Data;

    /// <summary>
    /// Contains additional initial editing informations for a <see cref="MultiIndexField"/>.
    /// </summary>
    public sealed class MultiIndexFieldInitialEditingInfo : MultiIndexFieldEditingInfo
    {
        #region Constants and Fields

        /// <summary>
        /// The name of the ListOfValues DataSet.
        /// </summary>
        private const string ListOfValuesDataSetName = "ListOfValues";

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes this instance of <see cref="MultiIndexFieldInitialEditingInfo"/> with the
        /// given <see cref="MultiIndexField"/>.
        /// </summary>
        /// <param name="field">
        /// The <see cref="MultiIndexField"/> whose values shall get edited.
        /// </param>
        /// <returns>
        /// Returns the initialized instance of <see cref="MultiIndexFieldInitialEditingInfo"/>.
        /// </returns>
        public static MultiIndexFieldInitialEditingInfo FromField(MultiIndexField field)
        {
            var instance = new MultiIndexFieldInitialEditingInfo();
            // The field is passed straight through to the inherited Field property; this method
            // does no checks of its own.
            instance.SetMultiIndexField(field);
            // A new DataSet is made for every call, so two instances from FromField never start
            // out sharing one list of values.
            instance.SetInitialDataSet(CreateListOfValuesDataSet());

            return instance;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a DataSet with the 'correct' name (for MissingSchema) for the List of Values.
        /// </summary>
        /// <returns>
        /// Returns the created DataSet serving as the ListOfValues.
        /// </returns>
        private static DataSet CreateListOfValuesDataSet()
        {
            // Only the name is set here; tables and columns are left to whatever fills the DataSet
            // later.
            return new DataSet(ListOfValuesDataSetName);
        }

        /// <summary>
        /// Sets the MultiIndexField for this instance.
        /// </summary>
        /// <param name="field">The MultiIndexField whose values shall get edited.</param>
        public void SetMultiIndexField(MultiIndexField field)
        {
            Field = field;
        }

        /// <summary>
        /// Sets the initial content for the List of Values.
        /// </summary>
        /// <param name="listOfValues">
        /// The initial List of Values. This DataSet should have a name, which will satisfy the 
        /// MissingSchemaAction when filling a DataTable.
        /// </param>
        public void SetInitialDataSet(DataSet listOfValues)
        {
            // The DataSet goes unchanged to the inherited ListOfValues property, so a caller that
            // passes its own DataSet also chooses its name.
            ListOfValues = listOfValues;
        }

        #endregion
    }
}
