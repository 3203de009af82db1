/*
 * Wraps a late-bound field definition and exposes its name, type, length and flags as read-only
 * typed properties, each fetched by name through the base-class indexer. The COM member names are
 * passed as literal strings, some starting in lowercase, and must match the names the COM object
 * uses. The lookup-table and multi-value properties are meaningful only when HasLookupTable or
 * IsMultiValue is true, but every getter reads its COM property regardless of those flags.
 * CreateObject turns raw elements into wrappers, and its signature matches the element factory a
 * SaperionCollection expects.
 */
using System;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api 

{
    /// <summary>
    ///     The <see cref="DdcField"/> object is identical with <see cref="DdcField"/> object.
    ///     <para>However, SEC name it "Field" instead "DdcField".
    ///     This Simple COM Extension creates a
    ///     tree structure that is needed for loading picture data into
    ///     <i>ObserVer</i> &reg;</para>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Microsoft.Design",
        "CA1063:ImplementIDisposableCorrectly",
        Justification = "we require both: IDisposable in typed-interface and on base-class")]
    public class DdcField : LateBoundComObject, IDdcField
    {
        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="o">LateBoundComObject as instance of this one</param>
        public DdcField(object o)
            : base(o)
        {
        }

        // --- properties ---

        /// <summary>
        ///     Using a data lookup - table (<see langword="true" />) or not (<see langword="false" />)
        /// </summary>
        public bool HasLookupTable => (bool)this["hasLookupTable"];

        /// <summary>
        ///     Is an index field.
        /// </summary>
        public bool IsIndex => (bool)this["isIndex"];

        /// <summary>
        ///     Is a field filling in compulsory manner
        /// </summary>
        public bool IsMandatory => (bool)this["isMandatory"];

        /// <summary>
        ///     Field allows multiple entries on more than one line
        /// </summary>
        public bool IsMultiValue => (bool)this["isMultiValue"];

        /// <summary>
        ///     Is an unique field
        /// </summary>
        public bool IsUnique => (bool)this["isUnique"];

        /// <summary>
        ///     Field length
        /// </summary>
        public int Length => (int)this["Length"];

        /// <summary>
        ///     Path to the lookup - table (only set, if <see cref="HasLookupTable" /> is true)
        /// </summary>
        public string LookupTableDef => (string)this["LookupTableDef"];

        /// <summary>
        ///     Field of the lookup - table (only set, if <see cref="HasLookupTable" /> is true)
        /// </summary>
        public string LookupTableField => (string)this["LookupTableField"];

        /// <summary>
        ///     LookupTables used directly (<see langword="true" />) or not (<see langword="false" />)
        /// </summary>
        public bool LookupTablesDirect => (bool)this["LookupTablesDirect"];

        /// <summary>
        ///     Mask of the linked lookup - field (only set, if <see cref="HasLookupTable" /> is true)
        /// </summary>
        public string LookupTableMask => (string)this["LookupTableMask"];

        /// <summary>
        ///     String with the separators of a multi_valued field. (only set, if <see cref="IsMultiValue" /> is true)
        /// </summary>
        public string MultiValueSeparators => (string)this["MultiValueSeparators"];

        /// <summary>
        ///     Field name
        /// </summary>
        public string Name => (string)this["Name"];

        /// <summary>
        ///     Field typed
        /// </summary>
        public int Type => (int)this["Type"];

        /// <summary>
        ///     Readable input form of the field type eg "fcByte"
        /// </summary>
        public string TypeText => (string)this["TypeText"];

        #region CreateObject

        /// <summary>
        /// Unlike the other factories, this one is public, so code outside the assembly can pass it
        /// as a CreateItemDelegate for a collection of field definitions.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
        public static object CreateObject(object o)
        {
            // A null element yields null, so an absent field stays distinguishable from a wrapper
            // around nothing.
            if (o == null)
                return null;

            // Returns object rather than IDdcField, so the method group matches the
            // CreateItemDelegate signature exactly; callers cast the result themselves.
            return new DdcField(o);
        }

        #endregion
    }
}
