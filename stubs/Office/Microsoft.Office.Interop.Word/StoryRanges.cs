// Stand-in for Microsoft Word (interop): the stories of a document; the plain-file document has its main text story only.
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public class StoryRanges : IEnumerable
    {
        private readonly Document _document;

        internal StoryRanges(Document document) { _document = document; }

        public IEnumerator GetEnumerator()
        {
            yield return new Range(_document.Text, WdStoryType.wdMainTextStory);
        }
    }
}
