// Stand-in for Torderel.Framework (messages): what a lookup of an unregistered message id does.
namespace Torderel.Framework.Messages
{
    public enum MessageNotFoundBehaviour
    {
        Exception,
        ReturnNull
    }
}
