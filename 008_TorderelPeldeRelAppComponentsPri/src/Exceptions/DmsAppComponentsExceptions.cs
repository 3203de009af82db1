namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions {

	using System;
	using System.Runtime.Serialization;
	using Torderel.PeldeRel.Shared.Interfaces;

	/// <summary>
	/// Presentation layer exception base for PeldeRel-Exceptions.
	/// </summary>
	[Serializable]
	public class DmsAppComponentsPresentationException : DmsBaseException {

		/// <summary>
		/// Constructor
		/// </summary>
		public DmsAppComponentsPresentationException() {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Message of the exception.</param>
		public DmsAppComponentsPresentationException(string message)
		: base(message) {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Message of the exception.</param>
		/// <param name="innerException">Inner exception</param>
		public DmsAppComponentsPresentationException(string message, Exception innerException)
		: base(message, innerException) {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="info">Serialization info</param>
		/// <param name="context">Streaming context</param>
		protected DmsAppComponentsPresentationException(SerializationInfo info, StreamingContext context)
		: base(info, context) {
		}
	}

	/// <summary>
	/// Private interface layer exception base for PeldeRel-Exceptions.
	/// </summary>
	[Serializable]
	public class DmsAppComponentsPrivateInterfaceException : DmsBaseException {

		/// <summary>
		/// Constructor
		/// </summary>
		public DmsAppComponentsPrivateInterfaceException() {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Message of the exception.</param>
		public DmsAppComponentsPrivateInterfaceException(string message)
		: base(message) {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Message of the exception.</param>
		/// <param name="innerException">Inner exception</param>
		public DmsAppComponentsPrivateInterfaceException(string message, Exception innerException)
		: base(message, innerException) {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="info">Serialization info</param>
		/// <param name="context">Streaming context</param>
		protected DmsAppComponentsPrivateInterfaceException(SerializationInfo info, StreamingContext context)
		: base(info, context) {
		}
	}
	
	/// <summary>
	/// Workflow layer exception base for PeldeRel-Exceptions.
	/// </summary>
	[Serializable]
	public class DmsAppComponentsWorkflowException : DmsBaseException {

		/// <summary>
		/// Constructor
		/// </summary>
		public DmsAppComponentsWorkflowException() {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Message of the exception.</param>
		public DmsAppComponentsWorkflowException(string message)
		: base(message) {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Message of the exception.</param>
		/// <param name="innerException">Inner exception</param>
		public DmsAppComponentsWorkflowException(string message, Exception innerException)
		: base(message, innerException) {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="info">Serialization info</param>
		/// <param name="context">Streaming context</param>
		protected DmsAppComponentsWorkflowException(SerializationInfo info, StreamingContext context)
		: base(info, context) {
		}
	}
}
