// Stand-in for Torderel.Framework (diagnostics): argument checks that throw on a bad argument.
using System;

namespace Torderel.Framework.Diagnostics
{
    public static class Guard
    {
        public static void ArgumentNotNull(object argumentValue, string argumentName)
        {
            if (argumentValue == null)
                throw new ArgumentNullException(argumentName);
        }
    }
}
