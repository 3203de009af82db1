// Stand-in for Torderel.Framework (message events): marks the method that handles a link clicked in a shown message.
using System;

namespace Torderel.Framework.Events.Messages
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class OnLinkExecuteRequestAttribute : Attribute
    {
    }
}
