/*
 * Holds the application level of the operation code hierarchy. It fixes APPLICATION as Dms and
 * declares the Component enum, whose value each module class casts to int as the component part of
 * an OPCode. The class sits between DmsDomain and the component base classes, so every module
 * class reaches both enums through inheritance.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    /// The class is abstract and holds only a constant and a nested enum, so it is never
    /// instantiated. Component classes such as CypressMacrosComponent derive from it to gain access
    /// to Component and Application. The module classes pass Application.Dms directly and do not
    /// use APPLICATION.
    /// </summary>
    public abstract class DmsApplication : DmsDomain
    {
        /// <summary>
        /// "Domain"-Ebene des Interface-/Exchange-/Traceing-/Event-Logging-Kanals
        /// </summary>
        protected const Application APPLICATION = Application.Dms;

        /// <summary>
        /// Module classes pass on the numbers, not the names, so changing a value here changes
        /// every code built from that component. Renaming a member only affects the source. Values
        /// run from 1 to 27 and then jump to 62 and 63, and 0 is kept for None.
        /// </summary>
        protected enum Component
        {
            /// <summary>0 Undefiniert</summary>
            None = 0,
            /// <summary>1 Arbeitsplatz</summary>
            Arbeitsplatz = 1,
            /// <summary>2 Kern</summary>
            SharedLayer = 2,
            /// <summary>3 Archivschnittstelle für Saperion</summary>
            Saperion = 3,
            /// <summary>4 Makros</summary>
            CypressMacros = 4,
            /// <summary>5 SGE Infoticket (nur unit_test)</summary>
            SgeMetadataPlugin = 5,
            /// <summary>6 Erweiterungen des Kerns (Ribbon Erweiterung, Maskensteuerung, Dokumentvlog)</summary>
            SharedLayerExts = 6,
            /// <summary>7 Basis für Cliententwicklung</summary>
            ClientBase = 7,
            /// <summary>8 Konfigurationstool für Haupttrakt</summary>
            KonfigTool = 8,
            /// <summary>9 Datenhaltung</summary>
            SharedLayerData = 9,
            /// <summary>10 Implementierung des Datenzugriffs</summary>
            SharedLayerDataProvider = 10,
            /// <summary>11 Mdtw Proxy</summary>
            MasterDataTransferProxy = 11,
            /// <summary>12 Mdtw</summary>
            MasterDataTransfer = 12,
            /// <summary>13 Platzhalter für anwendungsübergreifende anwendungskomponente</summary>
            AppComponents = 13,
            /// <summary>14 Geschäftslogik für DMS-Funktionen</summary>
            SharedLayerBusiness = 14,
            /// <summary>15 Allgemeine Microservice-Komponenten (Installationsbasis Microparts)</summary>
            Microparts = 15,
            /// <summary>16 Unterstützung für DMS- auf DDA- beschränkte Mitarbeiter</summary>
            Dda = 16,
            /// <summary>17 Kanzleiaktenwesen</summary>
            Pea = 17,
            /// <summary>18 Dashboard für Kanzleimitarbeiter</summary>
            Fred = 18,
            /// <summary>19 Dokument-Ablage (DDA)</summary>
            DocTray = 19,
            /// <summary>20 Dokument-Ablage: Gemeinsamer Anteil</summary>
            DocTrayCommonPlugIn = 20,
            /// <summary>21 Dokument-Ablage: Anteil für Kanzleimitarbeiter</summary>
            DocTrayOfficePlugIn = 21,
            /// <summary>22 Dokument-Ablage: Für Firmenmitarbeiter</summary>
            DocTrayCompanyPlugIn = 22,
            /// <summary>23 Office-Integration (DDA)</summary>
            OfficeIntegration = 23,
            /// <summary>24 Dokument-Ablage: Plugin für Verbandsaktionen</summary>
            DocTrayAssociationPlugIn = 24,
            /// <summary>25 Masken</summary>
            Mask = 25,
            /// <summary>26 Office Ribbon an OLE-Dokumente</summary>
            OfficeExtension = 26,
            /// <summary>27 ZUGFeRD</summary>
            Zugferd = 27,
            /// <summary>28 Statistik der DMS-Nutzung</summary>
            DmsStatistic = 28,
            /// <summary>15 Microparts</summary>
            Micropart = Microparts,
            /// <summary>29 Office-Erweiterung des Serienbriefs</summary>
            GoalOfficeExtension = 29,
            /// <summary>62 EDT-Dashboard</summary>
            DQTool = 62,
            /// <summary>63 Für kommerzielles Edupaket und Testzwecke</summary>
            Test = 63
        }

        /// <summary>
        /// Layer part of an operation code.
        /// </summary>
        protected enum Layer
        {
            None,
            Torderel,
            Shared,
            System,
            CommonTorderel,
            Module
        }

        /// <summary>
        /// Product part of an operation code.
        /// </summary>
        protected enum Product
        {
            None,
            PeldeRelShared
        }
    }
}
