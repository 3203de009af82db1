// Stand-in for the document-tray host: the state of the ZUGFeRD check the tray ran on a document.
namespace PeldeRel.Dokumentekorb.Public
{
    public enum ZugferdStatus
    {
        None,
        Pending,
        Ok,
        Error
    }
}
