/*
 * Marks a class as a custom index-data validator extender in a type catalog. The key type is
 * passed to the TypeCatalogEntryAttribute base and also kept in a read-only property of this
 * class.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    /// <summary>
    /// Attribute for registering a custom index data validator extender.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class CustomIndexDataValidatorExtenderAttribute : Torderel.Framework.Collections.TypeCatalogEntryAttribute
    {
        /// <summary>
        /// Gets the TypeCatalogKey property.
        /// </summary>
        public System.Type TypeCatalogKey { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomIndexDataValidatorExtenderAttribute"/> class.
        /// </summary>
        /// <param name="typeCatalogKey">The type catalog key to use.</param>
        public CustomIndexDataValidatorExtenderAttribute(System.Type typeCatalogKey)
            : base(typeCatalogKey)
        {
            // Unlike IndexMaskExtenderAttribute, no priority is stored here.
            this.TypeCatalogKey = typeCatalogKey;
        }
    }
}
