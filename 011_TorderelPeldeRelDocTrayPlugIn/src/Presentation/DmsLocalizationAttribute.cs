/*
 * Attaches two resource keys to an enum type or a property, at most once per target. The handler
 * key is fixed by the constructor. The entry key is optional and is set as a named argument.
 * Nothing here performs the lookup; the attribute only carries the two keys for code that reads
 * it.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    // ReSharper disable InconsistentNaming

    /// <summary>
    /// This attribute marks an enum type or a property as containing
    /// values to be looked up in the XmlResourceManager.
    /// You may specify both the handler key and the specific resource string key.
    /// Enum type marking with ResourceHandlerKey allows for
    /// PriorityList classes to externalize resource handler key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class DmsLocalizationAttribute : Attribute
    {
        /// <summary>
        /// Readonly and assigned only in the constructor, so every use of the attribute must supply
        /// the handler key positionally.
        /// </summary>
        private readonly string resourceHandlerKey;

        /// <summary>
        /// Gets the key, for which the ResourceHandler is registered in the XmlResourceManager
        /// </summary>
        public string ResourceHandlerKey
        {
            get { return resourceHandlerKey; }
        }

        /// <summary>
        /// Gets the key of the ResourceEntry, which this property should localize
        /// </summary>
        public string ResourceEntry { get; set; }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="resourceHandlerKey">
        /// Key for which the ResourceHandler is registered in the XmlResourceManager.
        /// </param>
        public DmsLocalizationAttribute(string resourceHandlerKey)
        {
            // The value is stored as given, without any check, so a null or empty key passes
            // through unchanged.
            this.resourceHandlerKey = resourceHandlerKey;
        }
    }
}
