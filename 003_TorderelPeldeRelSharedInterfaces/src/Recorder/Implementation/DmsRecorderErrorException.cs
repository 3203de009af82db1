/*
 * Gives recorder failures their own serializable exception type, which carries only a message.
 */
using System;
using System.Runtime.Serialization;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation
{
    [Serializable]
    internal sealed class DmsRecorderErrorException : Exception
    {
        public DmsRecorderErrorException (string exceptionText)
            : base(exceptionText)
        {
        }

        /// <summary>
        /// The runtime calls this constructor when it deserializes the exception, so removing it
        /// breaks serialization.
        /// </summary>
        private DmsRecorderErrorException (SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
