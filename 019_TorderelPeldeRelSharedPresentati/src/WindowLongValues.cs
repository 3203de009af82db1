/*
 * Indices that the mask handler passes to GetWindowLong, taken from the WinApi constants.
 */
namespace Torderel.PeldeRel.Shared.Presentation {

    internal enum WindowLongValues {
        GWL_STYLE = WinApi.GWL_STYLE,
    }

}
