// Stand-in for Torderel.DocumentViewer (WPF viewer plug-in): the file types the viewer shows.
namespace Torderel.DocumentViewer.Contracts.Enums
{
    public enum FileType
    {
        Unknown,
        PDF,
        JPG,
        PNG,
        BMP,
        GIF,
        TIFF,
        Doc,
        Xls,
        Xlsx,
        Ppt,
        Pptx
    }
}
