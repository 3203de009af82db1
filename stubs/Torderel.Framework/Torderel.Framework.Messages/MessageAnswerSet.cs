// Stand-in for Torderel.Framework (messages): the answers a question offers.
namespace Torderel.Framework.Messages
{
    public enum MessageAnswerSet
    {
        Ok,
        OkCancel,
        YesNo,
        YesNoCancel
    }
}
