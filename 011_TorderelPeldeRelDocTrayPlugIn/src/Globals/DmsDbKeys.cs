/*
 * Key names for area, folder and register, each with an id key and a description key; the same
 * three levels recur in Tokens.Company and CustomId.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Globals
{
    public static class DmsDbKeys
    {
        public const string AreaDescription = "ARP_BEREICH_BEZ";
        public const string AreaId = "ARP_BEREICH_ID";
        public const string FolderDescription = "ARP_ORDNER_BEZ";
        public const string FolderId = "ARP_ORDNER_ID";
        public const string RegisterDescription = "ARP_REGISTER_BEZ";
        public const string RegisterId = "ARP_REGISTER_ID";
    }
}
