namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure
{
    /// <summary>
    /// provides guarded access to native objects along with their caching behavior.
    /// </summary>
    public interface INativeObjectSupplier
    {
        /// <summary>
        /// Gets the cached native object. May be null.
        /// </summary>
        object NativeObject { get; }

        /// <summary>
        /// Gets the native object and throws if null via the CheckAndThrowCOMAccess method of the Extensions class.
        /// </summary>
        /// <param name="progId">Optional prog identifier for initializing the native object.</param>
        /// <returns>The native object.</returns>
        object GuardNativeObject(string progId = null);

        /// <summary>
        /// Resets the cached native object.
        /// </summary>
        void ResetNativeObject(string progId = null);
    }
}
