namespace Torderel.PeldeRel.Shared.Interfaces
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface for initialization strategies, which initialzes instance with data ex. responsible employee in context container
    /// </summary>
    public interface IInitializationStrategy
    {
        /// <summary>
        /// Initializes an instance
        /// </summary>
        /// <param name="instance">The instance handle to be initialized</param>
        /// <param name="arguments">Additional arguments needed</param>
        void InitializeInstance(object instance, IDictionary<string, string> arguments);
    }
}
