using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// This services provides functions for handling Erlediger (person which is leaving if the corresponding field is set to true).
    /// </summary>
    /// <remarks>moved here from Saperion Login DLL</remarks>
    public interface IMaskSemanticErlediger
    {
        /// <summary>
        /// Performs the semantics of the Erlediger checkBox, which waits for a ControlEvent triggered by a checkBox.  The actions
        /// triggered are as follows - Responsible and Responsible_Controller inputFields are made read only. The
        /// Reviser inputField contains the last name of the logged in user. The Timeframe of the activity depends
        /// on the current date and the Revision Period. The Revision Period is configured in the DmsServer DLL.
        /// </summary>
        /// <param name="saperionMask">The saperion mask.</param>
        /// <param name="currentControlId">The current control identifier.</param>
        void PerformErledigerSemantic(object saperionMask, int currentControlId);

        /// <summary>
        /// Sets the context container.
        /// </summary>
        /// <param name="contextContainer">The context container.</param>
        void SetContextContainer(IContextContainer contextContainer);

        /// <summary>
        /// Checks the Erlediger format rule.
        /// </summary>
        /// <param name="nativeMask">The native Saperion mask.</param>
        /// <returns>Returns a value indicating whether the erlediger format rule check succeeded or not.</returns>
        bool CheckErledigerFormatRule(IMask nativeMask);
    }
}
