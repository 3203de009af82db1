// Stand-in for the classic DMS COM server: the DMS itself: finds areas, checks unique document ids,
// and files a collection of documents into an area, folder and register.
namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public interface IDvDMS
    {
        IDvBereich FindBereich(string id, string name, string fuBId);
        bool IsUniqueDocIDUsed(string uniqueDocId);
        bool IsFeatureSupported(string feature);
        object SaveDokumentColl(IDvDMSDokumentColl documents, IDvBereich bereich, IDvOrdner ordner, IDvRegister register,
            object fileIdent, int showFileIdentDialog, int saveMode);
    }
}
