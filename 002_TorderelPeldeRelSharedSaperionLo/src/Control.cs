/*
 * Wraps one late-bound form control and exposes its geometry, state, value and type as typed
 * properties, each read or written by name through the base-class indexer with an unboxing cast.
 * Type drives several members. OlLevels and ResultFields return null unless the control is an
 * outliner or a search field. PersistentVariable and Variable return false for anything but a
 * field, and in that case they never read their own COM property, because && stops early. The two
 * collection properties pair their COM result with the factory that wraps each element as an
 * outliner level or a result field.
 */
using System;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api 

{
    /// <summary>
    ///     All elements that are available in the Designer (and of course also in the runtime masks)
    ///     are generally referred to as <i>controls</i>. These include:
    ///     statistics fields, writing fields, buttons, selection lists, dashed lines, static texts, fields
    ///           for multi-column selection lists or even the workpiece (structure) of fields for the IQL outliner.
    ///     <para>
    ///         In ObserVer, a process routine can be executed in the currently open DDC mask dialog.
    ///         Thus, one of the above-mentioned elements is available (called <i>control</i> in the runtime mask).
    ///     </para>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Microsoft.Design",
        "CA1063:ImplementIDisposableCorrectly",
        Justification = "we require both: IDisposable in typed-interface and on base-class")]
    public class Control : LateBoundComObject, IControl
    {
        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="o">LateBoundComObject as instance of this one</param>
        public Control(object o)
            : base(o)
        {
        }

        // --- properties ---

        /// <summary>
        ///     Name of the path to the bitmap. This is only used for buttons.
        /// </summary>
        public string BitmapPath => (string)this["BitmapPath"];

        /// <summary>
        ///     Type of the bitmap link.
        /// </summary>
        public ButtonType ButtonType => (ButtonType)this["ButtonType"];

        /// <summary>
        ///     Allow (true) / disallow (false) access to this control
        /// </summary>
        public bool Enabled
        {
            // The unboxing cast succeeds only if the indexer returns a boxed bool. Any other boxed
            // type throws InvalidCastException, and null throws NullReferenceException.
            get { return (bool)this["Enabled"]; }
            // Writes go straight through the indexer with no range check and no recorder entry,
            // unlike the Cursor operations.
            set { this["Enabled"] = value; }
        }

        /// <summary>
        ///     Control height in pixels
        /// </summary>
        public int Height
        {
            get { return (int)this["Height"]; }
            // Height, Left, Top and Width are pixel values passed through unchanged, so negative
            // or oversized numbers reach the COM object as given.
            set { this["Height"] = value; }
        }

        /// <summary>
        ///     Window handle of the control
        /// </summary>
        public int HWnd
        {
            get { return (int)this["HWnd"]; }
            set { this["HWnd"] = value; }
        }

        /// <summary>
        ///     ID number of the control
        /// </summary>
        public int IdNr => (int)this["IDNr"];

        /// <summary>
        ///     Horizontal alignment of the control in pixels
        /// </summary>
        public int Left
        {
            get { return (int)this["Left"]; }
            set { this["Left"] = value; }
        }

        /// <summary>
        ///     Number of levels of this control in the parent control.<br/>
        ///     Example: If this is a menu line in a menu, the value would be 1.
        /// </summary>
        public int Levels => (int)this["Levels"];

        /// <summary>
        ///     Range of available values
        /// </summary>
        public FieldLimits Limit => (FieldLimits)this["Limit"];

        /// <summary>
        ///     Field attributes
        /// </summary>
        public MandatoryValues Mandatory
        {
            // The enum unboxing works only when the boxed value is a MandatoryValues or its
            // underlying integral type; any other boxed type throws.
            get { return (MandatoryValues)this["Mandatory"]; }
            set { this["Mandatory"] = value; }
        }

        /// <summary>
        ///     Name of object.
        /// </summary>
        public string Name => (string)this["Name"];

        /// <summary>
        /// Collection of the individual outliner levels.<br/>
        /// <br/>
        /// Only available when the control is an IQL outliner element, otherwise <see langword="null"/>.
        /// </summary>
        public ISaperionCollection OlLevels
        {
            get
            {
                // Reading Type here is one more COM property read, so each access to OlLevels
                // costs two late-bound calls.
                if (Type != ControlFieldTypes.OLine)
                    return null;

                // A new SaperionCollection is built on every read, so two reads give two separate
                // wrappers. OutlinerLevel.CreateObject decides the wrapper for each level.
                return new SaperionCollection(Property("OLLevels"), OutlinerLevel.CreateObject);
            }
        }

        /// <summary>
        /// Only available for mask variables of the type field (<see cref="ControlFieldTypes.Field"/>)
        /// and only used for IQL outliners.<br/>
        /// <br/>
        /// The value defines whether you have control over the saving/cleaning of this control (field):<br/>
        /// - On = Save.<br/>
        /// - Off = Not storable.
        /// </summary>
        public bool PersistentVariable =>
                Type == ControlFieldTypes.Field && (bool)this["PersistentVariable"];

        /// <summary>
        /// Collection of all search fields that appear in the search list of an IQL search,
        ///     but only if the control is an IQL search field.<br/>
        /// <br/>
        /// There the names of the search fields appear in the <see cref="Name"/>,
        /// their IDs (which appear in the value of the element of the search mask) in the <see cref="Value"/> 
        /// </summary>
        public ISaperionCollection ResultFields
        {
            get
            {
                // For any type other than SearchField, including OLine, the property returns null,
                // and callers must check for it before iterating.
                if (Type != ControlFieldTypes.SearchField)
                    return null;

                // As with OlLevels, each read yields a fresh collection wrapper, paired with
                // ResultField.CreateObject as the element factory.
                return new SaperionCollection(Property("ResultFields"), ResultField.CreateObject);
            }
        }

        /// <summary>
        ///     Specifies whether the contents of the control should be stored or not.
        /// </summary>
        public bool SaveContent
        {
            get { return (bool)this["SaveContent"]; }
            set { this["SaveContent"] = value; }
        }

        /// <summary>
        ///     Vertical alignment of the control in pixels
        /// </summary>
        public int Top
        {
            get { return (int)this["Top"]; }
            set { this["Top"] = value; }
        }

        /// <summary>
        ///     Type of element
        /// </summary>
        public ControlFieldTypes Type => (ControlFieldTypes)this["Type"];

        /// <summary>
        ///     Content of the input field
        /// </summary>
        public string Value
        {
            get { return (string)this["Value"]; }
            // A null string is passed through as null. In the getter, a null COM value casts to a
            // null string, not an empty one.
            set { this["Value"] = value; }
        }

        /// <summary>
        /// The value defines whether the control is a real variable.<br/>
        /// <br/>
        /// Programming such variables is only possible if this property is it also enabled.
        /// All other programming variables and controls are then immutable (described with <see cref="IControl.Mandatory"/>)
        /// </summary>
        public bool Variable => Type == ControlFieldTypes.Field && (bool)this["Variable"];

        /// <summary>
        ///     Element visibility
        /// </summary>
        public bool Visible
        {
            get { return (bool)this["Visible"]; }
            set { this["Visible"] = value; }
        }

        /// <summary>
        ///     Control width in pixels
        /// </summary>
        public int Width
        {
            get { return (int)this["Width"]; }
            set { this["Width"] = value; }
        }

        #region CreateObject

        /// <summary>
        /// Returns object rather than IControl, so the method matches CreateItemDelegate exactly
        /// and can be handed to a SaperionCollection as an element factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
        internal static object CreateObject(object o)
        {
            // A null COM reference yields null instead of a wrapper.
            if (o == null)
                return null;

            return new Control(o);
        }

        #endregion
    }
}
