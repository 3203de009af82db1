/*
 * Holds shared catalog names for native document properties, so that callers use one constant
 * spelling instead of repeating literal field names.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Interfaces
{
    /// <summary>
    /// Contains global constants to be used in saperion interfaces.
    /// </summary>
    public static class Globals
    {
        /// <summary>
        /// Contains saperion specific document properties (catalog names)
        /// </summary>
        public static class DocumentProperties
        {
            public const string Notice = "BEMERKUNG";
            /// <summary>
            /// This is a different catalog field from Notice, even though both names refer to a
            /// notice.
            /// </summary>
            public const string RpClassicNotice = "RE_Notiz";
        }
    }
}
