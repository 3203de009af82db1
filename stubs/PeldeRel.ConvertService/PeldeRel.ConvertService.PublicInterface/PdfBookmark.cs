// Stand-in for PeldeRel.ConvertService (print and convert service): a node of the bookmark tree of
// a merged PDF; a bookmark points at the first page of its first file.
using System.Collections.ObjectModel;

namespace PeldeRel.ConvertService.PublicInterface
{
    public class PdfBookmark
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public Collection<string> PdfFilePaths { get; set; }
        public Collection<PdfBookmark> Children { get; } = new Collection<PdfBookmark>();

        public void AddChild(PdfBookmark child)
        {
            Children.Add(child);
        }
    }
}
