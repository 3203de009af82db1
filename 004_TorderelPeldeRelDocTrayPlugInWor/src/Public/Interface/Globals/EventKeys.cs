/*
 * Event topics the plug-in's presentations publish.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Globals
{
    public static class EventKeys
    {
        public const string BeforeCopyIndexData = "Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Globals.EventKeys.BeforeCopyIndexData";
    }
}
