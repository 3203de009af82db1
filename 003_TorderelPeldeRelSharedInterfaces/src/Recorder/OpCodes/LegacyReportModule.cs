/*
 * Supplies fixed OPCodes 1 to 8 for the legacy report class under the LegacyReport module. They
 * mark the constructor, initialisation, preparing an item, showing or closing the report, and
 * setting the column header, the closing remark and the title. Each is a static readonly instance
 * built once by the private Create helper.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class LegacyReportModule : SharedLayerComponent
    {
        // Tiefe: 2 für Legacy Framework Klassen
        private const SharedLayerComponent.Module MODULE = SharedLayerComponent.Module.LegacyReport;

        /// <summary>
        /// Takes a module-local number and optional tags. Every field passes OPCodeTags.None, so
        /// the eight codes differ only in their number; ShowReport, for example, is LegacyReport
        /// code 4.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Enum values are cast to int for the OPCode constructor. Because the module is
            // written out here, no code of this class can land in another module.
            return new OPCode(OPDomain.Features, (int)SharedLayerComponent.Layer.CommonTorderel, (int)SharedLayerComponent.Layer.Module, (int)SharedLayerComponent.Module.LegacyReport, code, tags);
        }

        /// <summary>
        /// [CReportClassConstructor]: CReport-Konstruktor.
        /// </summary>
        public static readonly OPCode CReportClassConstructor = Create(1, OPCodeTags.None);

        /// <summary>
        /// [Init]: CReport-Klasse initialisieren.
        /// </summary>
        public static readonly OPCode Init = Create(2, OPCodeTags.None);

        /// <summary>
        /// [AddReportItem]: Ein Eintrag in die Tabelle wird vorbereitet.
        /// </summary>
        public static readonly OPCode AddReportItem = Create(3, OPCodeTags.None);

        /// <summary>
        /// [ShowReport]: Der Report wird jetzt gedruckt.
        /// </summary>
        public static readonly OPCode ShowReport = Create(4, OPCodeTags.None);

        /// <summary>
        /// [CloseReport]: Der Report wird geschlossen, aber nicht gedurckt oder angezeigt;.
        /// </summary>
        public static readonly OPCode CloseReport = Create(5, OPCodeTags.None);

        /// <summary>
        /// [SetColHeaderText]: Die erste Spalte des Reports bekommt den Text szColHeaderText-
        /// </summary>
        public static readonly OPCode SetColHeaderText = Create(6, OPCodeTags.None);

        /// <summary>
        /// [SetRemarkText]: Text am Ende des Reports.
        /// </summary>
        public static readonly OPCode SetRemarkText = Create(7, OPCodeTags.None);

        /// <summary>
        /// [SetTitle]: Title des Reports setzen.
        /// </summary>
        public static readonly OPCode SetTitle = Create(8, OPCodeTags.None);
    }
}
