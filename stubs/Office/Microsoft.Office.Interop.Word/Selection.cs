// Stand-in for Microsoft Word (interop): the insertion point, which here always stands at the end of the document's text.
namespace Microsoft.Office.Interop.Word
{
    public class Selection
    {
        private readonly Document _document;
        private string _selectedText = string.Empty;

        internal Selection(Document document) { _document = document; }

        public Characters Characters { get { return new Characters(_selectedText); } }
        public Range Range { get { return new Range(_selectedText, WdStoryType.wdMainTextStory); } }

        public void Delete(object Unit = null, object Count = null) { _selectedText = string.Empty; }
        public void Collapse(object Direction = null) { _selectedText = string.Empty; }
        public void InsertAfter(string Text) { _document.Append(Text); }
        public void InsertParagraphAfter() { _document.Append("\r"); }
    }
}
