// Stand-in for Microsoft Word (interop): a piece of text of one story.
namespace Microsoft.Office.Interop.Word
{
    public class Range
    {
        internal Range(string text, WdStoryType storyType)
        {
            Text = text;
            StoryType = storyType;
        }

        public string Text { get; set; }
        public WdStoryType StoryType { get; }
        public Fields Fields { get { return new Fields(); } }
        public ShapeRange ShapeRange { get { return new ShapeRange(); } }
    }
}
