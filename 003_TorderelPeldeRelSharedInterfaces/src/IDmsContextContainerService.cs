namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// Interface for a dms context container service
    /// </summary>    
    public interface IDmsContextContainerService
    {
        #region Methods

        /// <summary>
        /// Gets a deserialized context container from the given instance if provided.
        /// </summary>
        /// <param name="saperionMask">The masks instance</param>
        /// <returns>an IContextContainer object deserialized from what was found in the mask information. If nothing was found the method returns "null".</returns>
        IContextContainer GetContextContainerBasedOnMask(object saperionMask);

        /// <summary>
        /// Deletes a context container from the given instance if provided.
        /// </summary>
        /// <param name="saperionMask">The masks instance</param>
        void DeleteContextContainerBasedOnMask(object saperionMask);

        #endregion
    }
}
