namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// Interface for an alterable state
    /// </summary>
    public interface IStateAlterable
    {
        #region Methods

        /// <summary>
        /// Indicates whether or not a given state is contained within this instance.
        /// </summary>
        /// <param name="alterState">The state that must be verified.</param>
        /// <returns><c>true</c> if given state is containted, <c>false</c> otherwise.</returns>
        bool HasState(AlterStates alterState);

        /// <summary>
        /// Sets a given state onto this instance.
        /// </summary>
        /// <param name="alterState">The state that must be set.</param>
        void SetState(AlterStates alterState);

        /// <summary>
        /// Removes a given state from this instance.
        /// </summary>
        /// <param name="alterState">The state that must be removed.</param>
        void RemoveState(AlterStates alterState);

        /// <summary>
        /// In case the state of <see cref="AlterStates.New"/> is set on the instance its state is then reset
        /// to <see cref="AlterStates.None"/> by invoking this method.
        /// </summary>
        void ClearAll();

        #endregion
    }
}
