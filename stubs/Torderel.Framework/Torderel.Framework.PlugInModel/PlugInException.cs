// Stand-in for Torderel.Framework (plug-in model): a plug-in could not be loaded or activated.
using System;

namespace Torderel.Framework.PlugInModel
{
    public class PlugInException : Exception
    {
        public PlugInException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
