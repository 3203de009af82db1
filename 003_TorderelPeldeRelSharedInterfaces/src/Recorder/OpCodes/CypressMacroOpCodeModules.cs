/*
 * Builds the trace and event-log operation codes for the macro component. Each sealed class fixes
 * one Module value and passes it through its private Create helper to the OPCode constructor,
 * along with the Dms domain, the Dms application and the CypressMacros component. The abstract
 * CypressMacrosComponent supplies the Module enum that both classes read, and it inherits
 * Component from DmsApplication. Every code is a static readonly field, so it is built once before
 * the class is first used and is then shared by all callers.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class MacroFunctionModule : CypressMacrosComponent
    {
        private const Module MODULE = Module.MacroFunction;

        /// <summary>
        /// Every field in this class goes through this helper, so its codes differ only in the
        /// number passed in. Tags default to None, and no field here passes any other tag.
        /// Component.CypressMacros is written out instead of the inherited COMPONENT constant, but
        /// both have the value 4.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Dms, (int)Application.Dms, (int)Component.CypressMacros, (int)MODULE, code, tags);
        }

        /// <summary>
        /// Numbers run from 1 to 41 without gaps. Because each number is stored in the OPCode, an
        /// existing field has to keep its number, and an added field would take 42.
        /// </summary>
        public static readonly OPCode ErgListeAktionen = Create(1);
        public static readonly OPCode Abfragen = Create(2);
        public static readonly OPCode AbfragenBasis = Create(3);
        public static readonly OPCode Aktionen = Create(4);
        public static readonly OPCode AktionenBasis = Create(5);
        public static readonly OPCode Basisfunktionen = Create(6);
        public static readonly OPCode Basis_VM = Create(7);
        public static readonly OPCode custDMSEMailMessages = Create(8);
        public static readonly OPCode custHooks = Create(9);
        public static readonly OPCode custLogging = Create(10);
        public static readonly OPCode DDMAConfig = Create(11);
        public static readonly OPCode DDMA_RA = Create(12);
        public static readonly OPCode DmsExport = Create(13);
        public static readonly OPCode DMSMenu = Create(14);
        public static readonly OPCode DMSNOTIZEN = Create(15);
        public static readonly OPCode DMSOCX = Create(16);
        public static readonly OPCode DMSUserManager = Create(17);
        public static readonly OPCode Docflow = Create(18);
        public static readonly OPCode DtBenachrichtigung = Create(19);
        public static readonly OPCode Expertensuche = Create(20);
        public static readonly OPCode ExportOrig = Create(21);
        public static readonly OPCode ExtTools = Create(22);
        public static readonly OPCode Filterung = Create(23);
        public static readonly OPCode FuB = Create(24);
        public static readonly OPCode Komfortsuche = Create(25);
        public static readonly OPCode MaskControl = Create(26);
        public static readonly OPCode Mobile_Extension = Create(27);
        public static readonly OPCode MultiAktionen = Create(28);
        public static readonly OPCode MultivalCorr = Create(29);
        public static readonly OPCode OCR = Create(30);
        public static readonly OPCode Phantasy = Create(31);
        public static readonly OPCode RibbonExtension = Create(32);
        public static readonly OPCode Stammdaten = Create(33);
        public static readonly OPCode Stellvertreter = Create(34);
        public static readonly OPCode SUCHE_XSUSR_SCHEMA_Vertreter = Create(35);
        public static readonly OPCode Support = Create(36);
        public static readonly OPCode SYSTOOLS = Create(37);
        public static readonly OPCode TaskVolltext = Create(38);
        public static readonly OPCode Task_GetAllDocuments = Create(39);
        public static readonly OPCode TOOLS = Create(40);
        public static readonly OPCode User = Create(41);
    }

    public abstract class CypressMacrosComponent : DmsApplication
    {
        protected const Component COMPONENT = Component.CypressMacros;

        /// <summary>
        /// The enum is protected and nested, so only subclasses can name it, and each value is cast
        /// to int as the module part of an OPCode. Several names here, such as Basisfunktionen,
        /// AktionenBasis, User and DtBenachrichtigung, also appear as fields of
        /// MacroFunctionModule, where they are code numbers inside module 6 and not module numbers.
        /// </summary>
        protected enum Module
        {
            None = 0,
            Basisfunktionen = 1,
            AnalyzeDocuments = 2,
            User = 3,
            AktionenBasis = 4,
            DtBenachrichtigung = 5,
            MacroFunction = 6
        }
    }

    public sealed class UserModule : CypressMacrosComponent
    {
        /// <summary>
        /// Module 3 makes F_OnInitMask the tuple (Dms, Dms, 4, 3, 1), so it is distinct from
        /// MacroFunctionModule.ErgListeAktionen, which is code 1 under module 6.
        /// </summary>
        private const Module MODULE = Module.User;
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Dms, (int)Application.Dms, (int)Component.CypressMacros, (int)MODULE, code, tags);
        }

        public static readonly OPCode F_OnInitMask = Create(1);
    }
}
