/*
 * Supplies fixed OPCodes 1 to 4 for the legacy log class under the LegacyProtokoll module. They
 * mark its constructor, its initialisation, the log book initialisation and the entry of one line
 * into the log buffer. Each is built once by the private Create helper.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class LegacyProtokollModule : SharedLayerComponent
    {
        // Tiefe: 2 für Legacy Framework Klassen
        private const SharedLayerComponent.Module MODULE = SharedLayerComponent.Module.LegacyProtokoll;

        /// <summary>
        /// Fixes the domain, both layer values and the LegacyProtokoll module, so code 4 here
        /// differs from code 4 of any other module class. No field passes a tag other than None.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Features, (int)SharedLayerComponent.Layer.CommonTorderel, (int)SharedLayerComponent.Layer.Module, (int)SharedLayerComponent.Module.LegacyProtokoll, code, tags);
        }

        /// <summary>
        /// [CProtokollConstructor]: Konstruktor der Protokollklasse.
        /// </summary>
        public static readonly OPCode CProtokollConstructor = Create(1, OPCodeTags.None);

        /// <summary>
        /// [CProtokollInit]: Initialisieren des Protokolls.
        /// </summary>
        public static readonly OPCode CProtokollInit = Create(2, OPCodeTags.None);

        /// <summary>
        /// [CProtokollInitLogbuch]: Initialisiert das Logbuch.
        /// </summary>
        public static readonly OPCode CProtokollInitLogbuch = Create(3, OPCodeTags.None);

        /// <summary>
        /// [CProtokollPutLine]: Eine Protokollzeile wird in den Protokollpuffer eingetragen.
        /// </summary>
        public static readonly OPCode CProtokollPutLine = Create(4, OPCodeTags.None);
    }
}
