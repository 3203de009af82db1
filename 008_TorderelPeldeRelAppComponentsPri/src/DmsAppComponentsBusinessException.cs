namespace Torderel.PeldeRel.AppComponents.PrivateInterface
{
    using System;
    using System.Runtime.Serialization;

    using Torderel.PeldeRel.Shared.Interfaces;

    /// <summary>
    /// This exception is the base exception for all custom business related exceptions in Torderel.PeldeRel.AppComponents.
    /// </summary>
    [Serializable]
    public class DmsAppComponentsBusinessException : DmsBaseException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DmsAppComponentsBusinessException"/> class.
        /// </summary>
        public DmsAppComponentsBusinessException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DmsAppComponentsBusinessException"/> class.
        /// </summary>
        /// <param name="message">The Message for this exception.</param>
        public DmsAppComponentsBusinessException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DmsAppComponentsBusinessException"/> class.
        /// </summary>
        /// <param name="message">The Message for this exception.</param>
        /// <param name="innerException">The original exception.</param>
        public DmsAppComponentsBusinessException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DmsAppComponentsBusinessException"/> class
        /// for serialization purposes.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context for deserialization.</param>
        protected DmsAppComponentsBusinessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
