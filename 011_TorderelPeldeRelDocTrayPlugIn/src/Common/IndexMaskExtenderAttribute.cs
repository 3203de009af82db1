/*
 * Marks a class as an index-mask extender in a type catalog and records a catalog key type and a
 * priority. The key goes both to the TypeCatalogEntryAttribute base and to this class's own
 * read-only property, so it can be read from this attribute type directly.
 */
using System;
using Torderel.Framework.Collections;

namespace Torderel.PeldeRel.DocTrayPlugIn.Common
{
    /// <summary>
    /// IndexMaskExtenderAttribute for registering a IndexMask-Extender.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class IndexMaskExtenderAttribute : TypeCatalogEntryAttribute
    {
        /// <summary>
        /// Gets the TypeCatalogKey property.
        /// </summary>
        public Type TypeCatalogKey { get; private set; }

        /// <summary>
        /// Gets the Priority
        /// </summary>
        public int Priority { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexMaskExtenderAttribute"/> class.
        /// </summary>
        /// <param name="typeCatalogKey">The type catalog key to use.</param>
        public IndexMaskExtenderAttribute(Type typeCatalogKey)
            : base(typeCatalogKey)
        {
            this.TypeCatalogKey = typeCatalogKey;
            // A priority of 1 is used whenever none is given.
            this.Priority = 1;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexMaskExtenderAttribute"/> class.
        /// </summary>
        /// <param name="typeCatalogKey">The type catalog key to use.</param>
        /// <param name="priority">The priority to use.</param>
        public IndexMaskExtenderAttribute(Type typeCatalogKey, int priority)
            : base(typeCatalogKey)
        {
            this.TypeCatalogKey = typeCatalogKey;
            // The priority is kept as given, with no range check, so zero or negative values stay
            // as they are.
            this.Priority = priority;
        }
    }
}
