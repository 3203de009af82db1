/*
 * Window styles that the mask handler tests on a window, taken from the WinApi constants.
 */
namespace Torderel.PeldeRel.Shared.Presentation {

    internal enum WindowStyles : uint {
        WS_POPUP = WinApi.WS_POPUP,
    }

}
