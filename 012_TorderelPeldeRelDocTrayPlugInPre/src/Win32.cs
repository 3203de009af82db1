/*
 * The window message and key codes the archive data view looks at in its key preview.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    internal static class Win32
    {
        public const int WM_KEYDOWN = 0x0100;

        public const int VK_TAB = 0x09;

        public const int VK_RETURN = 0x0D;
    }
}
