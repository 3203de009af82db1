using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Provides control of the Saperion mask.
    /// </summary>
    public interface IMaskControl
    {
        /// <summary>
        /// Functions that are supposed to be executed upon the current context.
        /// Context is always specified via the syntax "context=&lt;type&gt;"
        /// This execute function is a wrapper to call ExecuteServicesByContext() with
        /// a context strategies list, the mask and the currently focused control id.
        /// In case the list contains only an action the context strategies list will wrap that action with a null cast.
        /// </summary>
        /// <param name="saperionMask">The saperion mask.</param>
        /// <param name="currentControlId">The current control identifier.</param>
        void Execute(object saperionMask, int currentControlId);

        /// <summary>
        /// Executes function by context strategies.
        /// </summary>
        /// <param name="contextStrategies">The context strategies.</param>
        /// <param name="nativeMask">The mask to operate on.</param>
        void ExecuteServicesByContext(IEnumerable<KeyValuePair<IMaskSemanticBase, string>> contextStrategies, object nativeMask);

        /// <summary>
        /// Sets the context container.
        /// </summary>
        /// <param name="contextContainer">The context container.</param>
        void SetContextContainer(IContextContainer contextContainer);

        /// <summary>
        /// Gets the control hwnd from control id.
        /// </summary>
        /// <param name="saperionMask">the mask to operate on as object</param>
        /// <param name="currentControlId">The current control identifier.</param>
        /// <returns>The HWND of the control identified via its currentControlId.</returns>
        int GetControlHwndFromId(object saperionMask, int currentControlId);
    }
}
