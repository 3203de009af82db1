/*
 * The plug-in's own error: a DKO message id and text, and the way the error dialog shows it.
 */
using System;
using Torderel.Framework.Diagnostics.Exceptions;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Serializable]
    public class DmsDocTrayPlugInException : FrameworkException
    {
        public DmsDocTrayPlugInException(string messageId, string message, ExceptionDisplayStyle displayStyle)
            : base(messageId, message)
        {
            SetExceptionDisplayStyle(displayStyle);
        }

        protected DmsDocTrayPlugInException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
