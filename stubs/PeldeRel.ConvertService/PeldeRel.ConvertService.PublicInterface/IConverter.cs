// Stand-in for PeldeRel.ConvertService (print and convert service): the service contract that the
// service's host serves; every call reports success.
namespace PeldeRel.ConvertService.PublicInterface
{
    public interface IConverter
    {
        bool CanConvert(string sourcePath, ConvertFormat format);
        bool ConvertToPdf(string sourcePath, string destinationPath, string password);
        bool ConvertToPdfa(string sourcePath, string destinationPath);
        bool ConvertPdfToPdfa(string sourcePath, string destinationPath);
        bool ConvertToTif(string sourcePath, string destinationPath);
        bool MergePdf(string[] sourcePaths, string destinationPath, string password);
        bool MergePdfWithBookmarks(string[] sourcePaths, PdfBookmark bookmarks, string destinationPath, string password);
        bool MergePdfa(string[] sourcePaths, string destinationPath);
        bool MergeTif(string[] sourcePaths, string destinationPath);
        bool SetPasswordToPdF(string sourcePath, string destinationPath, string password);
    }
}
