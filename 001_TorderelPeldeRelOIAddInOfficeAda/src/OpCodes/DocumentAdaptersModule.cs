/*
 * Defines the trace operation codes of the document adapters, one per traced operation, built like those of
 * AdapterInfrastructureModule from the vendor domain, the office-integration component, this
 * module and a code number.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes
{
    /// <summary>
    /// The OpCodes of the document adapters.
    /// </summary>
    public sealed class DocumentAdaptersModule : OfficeIntegrationComponent
    {
        /// <summary>
        /// Module.DocumentAdapters is 3. As a const, it is in place when the static fields below
        /// are initialized.
        /// </summary>
        private const Module MODULE = OfficeIntegrationComponent.Module.DocumentAdapters;

        /// <summary>
        /// None of the fields below pass tags, so every code here carries OPCodeTags.None.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Example: WordToggleEvents = Create(53) yields new OPCode(OPDomain.Vendor, 9, 23, 3,
            // 53, OPCodeTags.None).
            return new OPCode(OPDomain.Vendor, 9, 23, (int)MODULE, code, tags);
        }

        /// <summary>
        /// Codes 1 to 49 run alphabetically by name. Every number must stay unique here, because
        /// two operations sharing one would record the same code.
        /// </summary>
        public static readonly OPCode ExcelClose = Create(1);
        public static readonly OPCode ExcelCreateDocumentLink = Create(2);
        public static readonly OPCode ExcelDeliverDocumentMetadata = Create(3);
        /// <summary>
        /// Each host has its own DoUpdateOfModifiedLink code: Excel 4, PowerPoint 20 and Word 35. A
        /// trace therefore shows which host's adapter updated a link.
        /// </summary>
        public static readonly OPCode ExcelDoUpdateOfModifiedLink = Create(4);
        public static readonly OPCode ExcelGetBuiltInDocumentProperty = Create(5);
        public static readonly OPCode ExcelGetDatePartOfDateTimeProperty = Create(6);
        public static readonly OPCode ExcelGetDateTimePartOfDateTimeProperty = Create(7);
        public static readonly OPCode ExcelGetDocumentLinks = Create(8);
        public static readonly OPCode ExcelGetDocumentPropertyValueFromCustomDocumentProperties = Create(9);
        public static readonly OPCode ExcelGetField = Create(10);
        public static readonly OPCode ExcelGetNextCellToSelect = Create(11);
        public static readonly OPCode ExcelGetProperty = Create(12);
        public static readonly OPCode ExcelGetTimePartOfDateTimeProperty = Create(13);
        public static readonly OPCode ExcelGetWellKnownDocumentPropertyValue = Create(14);
        /// <summary>
        /// Save and SaveAs have separate codes per host: Excel 15 and 16, PowerPoint 22 and 23,
        /// Word 46 and 47.
        /// </summary>
        public static readonly OPCode ExcelSave = Create(15);
        public static readonly OPCode ExcelSaveAs = Create(16);
        /// <summary>
        /// AdaptersModule has a field of the same name with code 16. The module numbers 3 and 2
        /// keep the two codes apart.
        /// </summary>
        public static readonly OPCode ExcelToggleEvents = Create(17);
        public static readonly OPCode ExcelTryToQuitApplication = Create(18);
        public static readonly OPCode PowerPointClose = Create(19);
        public static readonly OPCode PowerPointDoUpdateOfModifiedLink = Create(20);
        public static readonly OPCode PowerPointGetProperty = Create(21);
        public static readonly OPCode PowerPointSave = Create(22);
        public static readonly OPCode PowerPointSaveAs = Create(23);
        public static readonly OPCode PowerPointToggleEvents = Create(24);
        public static readonly OPCode PowerPointTryToQuitApplication = Create(25);
        /// <summary>
        /// Both spellings, PowerPoint and Powerpoint, occur in these names. Callers must use
        /// exactly the spelling declared.
        /// </summary>
        public static readonly OPCode PowerpointGetBuiltInDocumentProperty = Create(26);
        public static readonly OPCode PowerpointGetDatePartOfDateTimeProperty = Create(27);
        public static readonly OPCode PowerpointGetDateTimePartOfDateTimeProperty = Create(28);
        public static readonly OPCode PowerpointGetDocumentPropertyValueFromCustomDocumentProperties = Create(29);
        public static readonly OPCode PowerpointGetTimePartOfDateTimeProperty = Create(30);
        public static readonly OPCode PowerpointGetWellKnownDocumentPropertyValue = Create(31);
        public static readonly OPCode WordClose = Create(32);
        public static readonly OPCode WordCreateDocumentLink = Create(33);
        public static readonly OPCode WordDeliverDocumentMetadata = Create(34);
        public static readonly OPCode WordDoUpdateOfModifiedLink = Create(35);
        public static readonly OPCode WordGetBuiltInDocumentProperty = Create(36);
        public static readonly OPCode WordGetDatePartOfDateTimeProperty = Create(37);
        public static readonly OPCode WordGetDateTimePartOfDateTimeProperty = Create(38);
        public static readonly OPCode WordGetDocumentLinks = Create(39);
        public static readonly OPCode WordGetField = Create(40);
        public static readonly OPCode WordGetFieldValueFromFields = Create(41);
        public static readonly OPCode WordGetProperty = Create(42);
        public static readonly OPCode WordGetTimePartOfDateTimeProperty = Create(43);
        public static readonly OPCode WordGetWellKnownDocumentPropertyValue = Create(44);
        public static readonly OPCode WordGuardTemporaryWrlClipboardFile = Create(45);
        public static readonly OPCode WordSave = Create(46);
        public static readonly OPCode WordSaveAs = Create(47);
        public static readonly OPCode WordTryToQuitApplication = Create(48);
        public static readonly OPCode WordUpdateDocumentPropertyFields = Create(49);
        /// <summary>
        /// Codes 50 to 53 follow after the alphabetical run. A new code takes the next number at
        /// the end, because inserting it by name would renumber codes already in use.
        /// WordDocumentAdapter's look-ups in variables, bookmarks and form fields record under 50
        /// to 52.
        /// </summary>
        public static readonly OPCode WordGetDocumentPropertyValueFromVariables = Create(50);
        public static readonly OPCode WordGetFieldValueFromBookmarks = Create(51);
        public static readonly OPCode WordGetFieldValueFromFormFields = Create(52);
        /// <summary>
        /// WordDocumentAdapter.ToggleEvents records under this code, even though it only notes that
        /// toggling is not supported.
        /// </summary>
        public static readonly OPCode WordToggleEvents = Create(53);
    }
}
