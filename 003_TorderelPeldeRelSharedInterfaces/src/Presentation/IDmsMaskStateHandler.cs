/*
 * Creates, removes and looks up mask state objects, keyed by a top-level window handle.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Presentation
{
    using System;

    public interface IDmsMaskStateHandler
    {
        void CreateMaskState(IntPtr hwndTopLevel);

        void RemoveMaskState(IntPtr hwndTopLevelWindow);

        IDmsMaskStateObject GetMaskState(IntPtr hwndTopLevel);
    }
}
