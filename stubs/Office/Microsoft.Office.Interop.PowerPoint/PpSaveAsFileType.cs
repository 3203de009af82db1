// Stand-in for Microsoft PowerPoint (interop): the PpSaveAsFileType enumeration (only the members used).
namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSaveAsFileType
    {
        ppSaveAsDefault = 11,
        ppSaveAsOpenXMLPresentationMacroEnabled = 25,
    }
}
