// Stand-in for Torderel.Framework (messages): how grave a message is.
namespace Torderel.Framework.Messages
{
    public enum MessageSeverity
    {
        Error,
        Warning,
        Information
    }
}
