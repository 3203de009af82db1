/*
 * Defines the fixed set of trace opcodes for the mail-merge save path of the office extension,
 * each built once when the class is first used. Every opcode shares the same component tag,
 * implementation level, component and module, so they differ only in their code number and
 * optional tags. Callers pass these static fields to the tracing framework to mark steps such as
 * the save click, the save itself, and providing DMS documents or folder data.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.Office.Extension.OpCodes
{


    /// <summary>
    ///     Dieses Modul enthält Opcodes der DMS-Erweiterung der Goal-Office-Schnittstelle.
    /// </summary>
    public sealed class OfficeExtensionModule : OfficeExtensionComponent
    {
        /// <summary>
        /// Every opcode of this class is filed under this module, taken from the enum declared in
        /// the base class.
        /// </summary>
        private const Module MODULE = Module.OfficeExtensionModule;

        /// <summary>
        /// Builds an opcode from a code number that must be unique within this module; tags default
        /// to none, and every field below uses that default.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.NONE)
        {
            // Level, component and module are narrowed to bytes, so each must stay within 0 to
            // 255; the component is given directly here, and it names the same value as the
            // inherited constant.
            return new OPCode(OPCodeComponents.DMSOFFICEEXTENSION,
                              (byte)Level.Implementation,
                              (byte)Component.GoalOfficeExtension,
                              (byte)MODULE,
                              code,
                              tags);
        }

        /// <summary>
        ///     Der Benutzer klickt auf Serienbrief speichern.
        /// </summary>
        public static readonly OPCode OnSaveMassLetterClicked = Create(1);

        /// <summary>
        ///     Die Adminmaske wird für komplex Dokumente erweitert.
        /// </summary>
        public static readonly OPCode ExtendAdminDialogue = Create(2);

        /// <summary>
        ///     Alle Datein des Serienbrief schließen.
        /// </summary>
        public static readonly OPCode CloseMassletterFiles = Create(3);

        /// <summary>
        ///     Eine offene datei erhalten.
        /// </summary>
        public static readonly OPCode GetOpenFile = Create(4);

        /// <summary>
        ///     Die Erweiterung wird ausgeführt.
        /// </summary>
        public static readonly OPCode Execute = Create(10);

        /// <summary>
        ///     Serienbrief wird gespeichert
        /// </summary>
        public static readonly OPCode SaveMassletter = Create(11);

        /// <summary>
        ///   Die DMS-Dokumente der Serienbrief Dateien werden mit Ihren richtigen Eigenschaften geliefert.
        /// </summary>
        public static readonly OPCode ProvideDmsDocuments = Create(12);

        /// <summary>
        ///   Das DMS-Dokumente der Serienbrief Dateien wird mit Ihren richtigen Eigenschaften geliefert.
        /// </summary>
        public static readonly OPCode ProvideDmsDocument = Create(13);

        /// <summary>
        /// Codes 5 to 9 are unused, so a new opcode must take a number not already used in this
        /// module to stay distinguishable in traces.
        /// </summary>
        public static readonly OPCode SetDokabMassletterProperties = Create(14);

        /// <summary>
        ///     Serienbrief Speichern siganl.
        /// </summary>
        public static readonly OPCode SignalSavedMassletter = Create(15);

        /// <summary>
        ///     Der Serienbrief Bereich wird gegeben.
        /// </summary>
        public static readonly OPCode ProvideBereich = Create(16);

        /// <summary>
        ///     Der Serienbrief Ordner wird gegeben.
        /// </summary>
        public static readonly OPCode ProvideOrdner = Create(17);

        /// <summary>
        ///     Das Register Ordner wird gegeben.
        /// </summary>
        public static readonly OPCode ProvideRegister = Create(18);

        /// <summary>
        ///     Der Receiver wird gegeben.
        /// </summary>
        public static readonly OPCode ProvideReceiver = Create(19);
    }
}
