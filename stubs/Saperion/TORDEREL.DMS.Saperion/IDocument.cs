// Stand-in for the archive's typed interop (TORDEREL.DMS.Saperion): an archive document.
namespace TORDEREL.DMS.Saperion
{
    public interface IDocument
    {
        string UID { get; }
        string HexUID { get; }
        string Dbname { get; set; }
        int DocType { get; }
        int NumElems { get; }
        string FileName { get; }
        void Load();
        void Load(string uid);
        IDocument SubDocument(int elem);
        void SaveAs(int elem, string destinationFilename, int pageSelect, bool notes);
        string GetProperty(string fieldName);
        void SetProperty(string fieldName, string content);
        void AddProperty(string name, bool persistent, object initialValue);
        void InsertFile(string fileName);
        void DeletePages(int from, int to);
        bool SaveChanges(bool saveIndex);
        bool TryIndex(string mask, bool userEdit);
        bool EditIndex(string mask);
        bool Lock();
        void Unlock();
        bool CheckOut(int elem);
        void Discard(int elem);
        string CheckedBy();
        bool CheckAccess(string rights);
        string CheckRootUID(int elem);
        void EditImage();
        void PrintImage(int elem, string options);
        void View(int elem, bool modal, bool maximized);
    }
}
