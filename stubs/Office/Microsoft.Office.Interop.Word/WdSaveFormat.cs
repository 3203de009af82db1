// Stand-in for Microsoft Word (interop): the WdSaveFormat enumeration (only the members used).
namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat
    {
        wdFormatDocument = 0,
        wdFormatXMLDocument = 12,
        wdFormatXMLDocumentMacroEnabled = 13,
    }
}
