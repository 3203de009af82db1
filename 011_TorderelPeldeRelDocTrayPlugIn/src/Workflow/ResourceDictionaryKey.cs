/*
 * Keys naming two resource dictionaries, a default one and one for messages, as fixed strings.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    public static class ResourceDictionaryKey
    {
        #region Constants

        public const string Default = "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default";

        public const string Messages = "Torderel.PeldeRel.DocTrayPlugIn.Resources.Messages";

        #endregion Constants
    }
}
