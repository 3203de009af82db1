namespace Torderel.PeldeRel.Shared.Interfaces.Presentation
{
    using System;

    /// <version>1.0</version>
    public interface IDmsMaskInitializerService
    {
        /// <summary>
        /// Begins to initialize a new MaskState object.
        /// </summary>
        /// <param name="saperionMask">Handle to Saperion mask</param>
        /// <param name="topLevelHwnd">Handle to top level window of the mask with given Saperion mask handle.</param>
        /// <version>1.0</version>
        void InitializeMaskStateObject(object saperionMask, IntPtr topLevelHwnd);
    }
}
