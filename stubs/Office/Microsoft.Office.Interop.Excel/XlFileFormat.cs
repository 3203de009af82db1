// Stand-in for Microsoft Excel (interop): the XlFileFormat enumeration (only the members used).
namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlCSV = 6,
        xlTextMac = 19,
        xlTextWindows = 20,
        xlTextMSDOS = 21,
        xlCSVMac = 22,
        xlCSVWindows = 23,
        xlCSVMSDOS = 24,
        xlTextPrinter = 36,
        xlExcel8 = 56,
        xlCurrentPlatformText = -4158,
        xlOpenXMLWorkbook = 51,
        xlOpenXMLWorkbookMacroEnabled = 52,
        xlExcel12 = 50,
        xlOpenXMLTemplate = 54,
        xlOpenXMLTemplateMacroEnabled = 53,
    }
}
