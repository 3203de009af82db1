/*
 * The window message and key codes the mask views look at when they move the focus on Enter.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    internal static class NativeMethods
    {
        public const int WM_KEYDOWN = 0x0100;
    }
}
