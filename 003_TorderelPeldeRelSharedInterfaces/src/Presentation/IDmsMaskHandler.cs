/*
 * Initializes a mask given its child control window handle and title, and resolves or checks a
 * mask by that handle.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Presentation
{
    using System;

    public interface IDmsMaskHandler
    {
        void Init(object saperionMask, Int32 hwndChildControl, String windowTitle);

        IntPtr GetViaChildControl(Int32 hwndChildControl, String windowTitle);

        Boolean IsMaskInitialized(Int32 hwndChildControl);
    }
}
