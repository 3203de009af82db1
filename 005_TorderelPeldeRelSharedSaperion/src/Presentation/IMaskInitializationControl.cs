using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// This interface provides functions handling mask initalization.
    /// </summary>
    public interface IMaskInitializationControl
    {
        /// <summary>
        /// Executes contextualized mask initialization.
        /// </summary>
        /// <param name="saperionMask">The saperion mask.</param>
        void Execute(object saperionMask);

        /// <summary>
        /// Sets the context container.
        /// </summary>
        /// <param name="contextContainer">The context container.</param>
        void SetContextContainer(IContextContainer contextContainer);
    }
}
