/*
 * Names four event topics as fully spelled-out strings.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Globals
{
    public static class DocTrayGlobalsEventKeys
    {
        /// <summary>
        /// The values use three different prefixes, and none follows from this class's name, so
        /// each must be copied exactly as written.
        /// </summary>
        public const string ViewerResetHighlightingRequested = "PeldeRel.Dokumentekorb.DocTrayGlobals.EventKeys.ViewerResetHighlightingRequested";

        public const string BeforeCopyIndexData = "Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Globals.EventKeys.BeforeCopyIndexData";

        public const string NewClientCreated = "Torderel.PeldeRel.DocTrayPlugIn.Globals.DocTrayGlobalsEventKeys.NewClientCreated";

        public const string ClientUpdated = "Torderel.PeldeRel.DocTrayPlugIn.Globals.DocTrayGlobalsEventKeys.ClientUpdated";
    }
}
