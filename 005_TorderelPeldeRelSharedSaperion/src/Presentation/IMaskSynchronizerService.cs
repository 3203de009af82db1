namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// The interface to be implemented wether by a concrete MaskSyncHelper instance or silently synchronizing new mask state model into legacy mask state
    /// </summary>
    public interface IMaskSynchronizerService
    {
        /// <summary>
        /// Synchronizes the state of the mask.
        /// </summary>
        /// <param name="saperionMask">The object instance of the Saperion mask.</param>
        /// <param name="currentControlId">The id of the current control.</param>
        /// <returns>True if successfully synchronized</returns>
        bool SynchronizeMaskState(object saperionMask, int currentControlId);
        
        /// <summary>
        /// Synchronizes the mask state of the masks window handle
        /// </summary>
        /// <param name="saperionMask">The mask as native object</param>
        /// <param name="hwndChildControl">The windows handle identifying the child control that wants ot be checked</param>
        /// <returns>True if the state synchronizer was executed</returns>
        bool SynchronizeMaskStateByWindowHandle(object saperionMask, int hwndChildControl);
    }
}
