// Stand-in for Torderel.Framework (messages): a registered message with its text.
namespace Torderel.Framework.Messages
{
    public interface IMessageObject
    {
        string Id { get; }
        string Text { get; set; }
        string Severity { get; set; }
        string MessageId { get; }
        string TextWithReplacedParameters { get; }
        string FormattedTextWithReplacedParameters { get; }
        void SetTextParams(params object[] textParams);

        string Identification { get; }

        bool HiddenByDefault { get; set; }

        string FormattedText { get; set; }

        object Context { get; set; }

        System.Collections.Generic.IList<string> Links { get; }
    }
}
