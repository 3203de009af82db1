/*
 * Holds the string keys shared by mask-configuration providers and the code that resolves them,
 * plus the attribute that registers a provider class in a type catalog. One dependency-resolution
 * key returns the provided program parts, and the other returns a parameter dictionary whose
 * entries are named by MaskConfigurationProviderParameters. Because these are const fields, their
 * values are compiled into every assembly that uses them, so changing one means recompiling those
 * assemblies as well. The attribute accepts the catalog type as a Type or as a string, passes
 * either one straight to its base, and may appear only once on a class.
 */
using System;
using System.Collections.Generic;
using Torderel.Framework.Collections;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    /// <summary>The provider key.</summary>
    public sealed class MaskConfigurationProviderKey
    {
        /// <summary>The mask configuration settings provider.</summary>
        public const string MaskConfigurationSettingsProvider = "Torderel.PeldeRel.DocTrayPlugIn.Business.MaskConfigurationSettingsProvider";
    }

    /// <summary>
    /// Holds only constant keys; both are fully qualified strings that must match exactly wherever
    /// they are registered and resolved.
    /// </summary>
    public sealed class MaskConfigurationDependencyResolutionKeys
    {
        /// <summary>
        /// The key for getting a list of provided program parts (used by the IMaskConfigurationProvider).
        /// </summary>
        public const string MaskConfigurationProvidedProgramParts = "Torderel.PeldeRel.DocTrayPlugIn.MaskConfiguration.DependencyResolutionKeys.ProvidedProgramParts";

        /// <summary>
        /// The key for getting the IDictionary of provider parameters (used by the IMaskConfigurationProvider).
        /// </summary>
        public const string MaskConfigurationProviderParameters = "Torderel.PeldeRel.DocTrayPlugIn.MaskConfiguration.DependencyResolutionKeys.ProviderParameters";
    }

    /// <summary>
    /// These are entry names inside the dictionary resolved through
    /// MaskConfigurationProviderParameters above; the writer and the reader must spell them the
    /// same way.
    /// </summary>
    public sealed class MaskConfigurationProviderParameters
    {
        /// <summary>
        /// A parameter for the context of the provider. Used by the MaskConfiguration provider
        /// to retrieve a ContextKeyReference.
        /// </summary>
        public const string SettingsContextKeyRef = "SettingsContextKeyRef";

        /// <summary>
        /// The settings key used to store settings for the mask configuration.
        /// </summary>
        public const string SettingsKey = "SettingsKey";
    }

    /// <summary>
    /// This <c>MaskConfigurationProviderTypeCatalogAttribute</c> can be used to decorate provider classes
    /// for the DMS mask configuration. If you need to create a derived class from this type attribute you
    /// <c>MUST</c> set your derived type as <c>Key</c> in the base constructor.
    /// </summary>
    /// <example>
    /// [MaskConfigurationProviderTypeCatalog]
    /// [Export(typeof(IMaskConfigurationProvider))]
    /// public class XmlMaskConfigurationProvider : IMaskConfigurationProvider
    /// {
    /// // ...
    /// }
    /// </example>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class MaskConfigurationProviderTypeCatalogAttribute : TypeCatalogEntryAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MaskConfigurationProviderTypeCatalogAttribute"/> class.
        /// </summary>
        /// <param name="catalogType">The type which is registered with the type catalog.</param>
        public MaskConfigurationProviderTypeCatalogAttribute(Type catalogType)
            : base(catalogType)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MaskConfigurationProviderTypeCatalogAttribute"/> class.
        /// </summary>
        /// <param name="catalogType">The type which is registered with the type catalog.</param>
        public MaskConfigurationProviderTypeCatalogAttribute(string catalogType)
            : base(catalogType)
        {
        }
    }
}
