// Stand-in for Torderel.Framework (security): the user may not use the application.
using System;

namespace Torderel.Framework.Security
{
    [Serializable]
    public class ApplicationAccessDeniedException : Exception
    {
        public ApplicationAccessDeniedException(string message)
            : base(message)
        {
        }
    }
}
