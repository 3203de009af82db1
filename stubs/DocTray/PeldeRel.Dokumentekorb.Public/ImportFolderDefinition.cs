// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Public): a folder the tray imports
// files from: path, file masks, what happens to the originals, backup folder and the hints shown.
namespace PeldeRel.Dokumentekorb.Public
{
    public class ImportFolderDefinition
    {
        public string Path { get; set; }

        public string[] FileMasks { get; set; }

        public ImportBehavior ImportBehavior { get; set; }

        public string BackupPath { get; set; }

        public bool SetPropertiesToUserSpecificImportFolder { get; set; }

        public bool SetUserSpecificImportFolder { get; set; }

        public string UserHintImportFolder { get; set; }

        public string UserHintImportBehavior { get; set; }
    }
}
