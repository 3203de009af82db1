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
    }
}
