// Stand-in for Torderel.Framework (messages): an extra line shown with a message.

namespace Torderel.Framework.Messages
{
    public class DisplayItem
    {
        public string Text { get; set; }
    }
}
