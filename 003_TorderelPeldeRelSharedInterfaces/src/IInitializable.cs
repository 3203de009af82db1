namespace Torderel.PeldeRel.Shared.Interfaces
{
    using System.Collections.Generic;

    /// <summary>
    /// An interface for custom DMS dialog services to inherit in order to allow readily initialization parameters on creation.
    /// </summary>
    public interface IInitializable
    {
        /// <summary>
        /// Accepts a dictionary of creation parameters that should be used for custom initialization/configuration.
        /// </summary>
        /// <param name="creationParams">The dictionary of creation parameters</param>
        void SetCreationParams(IDictionary<string, string> creationParams);
    }
}
