// Stand-in for Torderel.Framework (messages): the user's answer to a shown message.
namespace Torderel.Framework.Messages
{
    public enum MessageResult
    {
        None,
        Ok,
        Cancel,
        Yes,
        No,
        Retry
    }
}
