/*
 * One archive document. Identity comes through Uid, HexUid and RevisionUid, alongside its
 * database, format and file data, and its index fields are read and written as named properties.
 * Many members take an elem number, the same kind that SubDocument accepts, while NumElems gives a
 * count. Failures can also be read back from LastError and LastErrorMsg after a call.
 */
using System;
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IDocument : IDisposable
    {
        int ArchivedSize { get; }
        string CheckedBy();
        string CheckRootUid();
        string CheckRootUid(int elem);
        string Dbname { get; set;}
        string DirectUid { set; }
        int DocType { get; }
        string FileFullName { get; }
        string FileName { get; }
        string FilePath { get; }
        string FileDate { get; }
        string FileTime { get; }
        string FormatName { get; set; }
        int LastError { get; }
        string LastErrorMsg { get; }
        string Name { get; set;}
        ISaperionCollection Frames { get; }
        string HexUid { get; set; }
        string IndexForm { get; }
        int NumElems { get; }
        string NumPages { get; }
        int PageId { get; set; }
        string RevisionUid { get; }
        IDocument Root { get; }
        string Uid { get; set; }
        string Acl { get; set; }

        /// <summary>
        /// Both overloads add a property by field name with a persistent flag; the second also
        /// supplies an initial value of any type.
        /// </summary>
        void AddProperty(string fieldName, bool persistent);
        void AddProperty(string name, bool persistent, object initialvalue);
        IBitmap Bitmap();
        bool CheckAccess(string rights);
        bool CheckIn(int elem);
        bool CheckOut(int elem);
        IDocument Clone();
        IDocument CreateLink();
        void Copy(int basket, string user, bool autoMode);
        void Copy(int basket, string user);
        void DeletePages(int from, int to);
        void Discard(int elem);
        void EditImage();
        void EditImage(bool useExistingViewer, bool displayPage);
        void EditImage(int elem, bool useExistingViewer, bool displayPage, bool viewMdi);
        bool EditIndex(string maskName);
        void EditRevisions();
        int GetFieldLen(string fieldName);
        /// <summary>
        /// The second overload adds an int index, whereas SetProperty's three-argument form takes a
        /// bool index flag instead.
        /// </summary>
        string GetProperty(string fieldName);
        string GetProperty(string fieldName, int index);
        bool Index(string mask);
        void InsertFile(string fileName);
        void InsertFile(string fileName, int before);
        void InsertImage(string fileName);
        void InsertImage(string fileName, int before);
        bool InsertImageRef(string fileName);
        bool InsertImageRef(string fileName, int before);
        /// <summary>
        /// Load and LoadLink each come in a form without arguments and a form taking an explicit
        /// uid.
        /// </summary>
        void Load();
        void Load(string uid);
        void LoadLink();
        void LoadLink(string uid);
        /// <summary>
        /// Lock reports success as a bool, TryLock returns a string, and Unlock returns nothing, so
        /// callers of each must check results differently.
        /// </summary>
        bool Lock();
        void New();
        void PrintImage(int elem, string options);
        void RemoveProperty(string fieldName);
        IDocument ResolveLink();
        void SetProperty(string fieldName, string content);
        void SetProperty(string fieldName, string content, bool index);
        /// <summary>
        /// Both SaveAs forms take an element number and destination file name; the longer one adds
        /// an int compression and a notes flag.
        /// </summary>
        void SaveAs(int elem, string destinationFilename);
        void SaveAs(int elem, string destinationFilename, int compression, bool notes); 
        /// <summary>
        /// SaveChanges and Store return bool; the saveIndex overload lets a caller choose whether
        /// index data is included.
        /// </summary>
        bool SaveChanges();
        bool SaveChanges(bool saveIndex);
        bool Store();
        IDocument SubDocument(int elem);
        bool TryIndex(string mask, bool userEdit);
        string TryLock();
        void Unlock();
        void View(int elem, bool useExistingViewer, bool displayPage); 
    }
}
