/*
 * Result set over a database. First, Next, Prev and Last move through it and return bool, Count
 * gives the size, and Document reads the current entry. It can also import from loader files,
 * export to a csf file, be shown with a title, and be closed.
 */
using System;
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface ICursor : IDisposable
    {
        void BulkImport(string csfFilename, string loaderFilename, int threads, int memory);

        int ImportEx(string loaderFilename);
        bool Export(string csfFilename);
        bool Export(string csfFilename, int mode);
        int Count { get; }
        bool First();
        bool Next();
        bool Prev();
        bool Last();
        IDocument Document { get; }
        string GetIndexLine(char separator);
        void Show(string title);
        string Dbname { get; }
        void Close();
    }
}
