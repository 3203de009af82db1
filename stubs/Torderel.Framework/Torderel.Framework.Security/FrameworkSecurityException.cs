// Stand-in for Torderel.Framework (security): a security check of the framework failed.
using System;

namespace Torderel.Framework.Security
{
    [Serializable]
    public class FrameworkSecurityException : Exception
    {
        public FrameworkSecurityException(string message)
            : base(message)
        {
        }
    }
}
