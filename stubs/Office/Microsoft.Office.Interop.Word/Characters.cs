// Stand-in for Microsoft Word (interop): the characters of a selection.
namespace Microsoft.Office.Interop.Word
{
    public class Characters
    {
        private readonly string _text;

        internal Characters(string text) { _text = text ?? string.Empty; }

        public int Count { get { return _text.Length; } }
        public Range Last { get { return _text.Length == 0 ? null : new Range(_text.Substring(_text.Length - 1), WdStoryType.wdMainTextStory); } }
    }
}
