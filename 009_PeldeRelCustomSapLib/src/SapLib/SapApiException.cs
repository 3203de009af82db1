/*
 * Defines the exception type for errors raised in the archive API context, with the usual three
 * constructors.
 */
using System;

namespace SapLib
{
	public class SapApiException : Exception
	{
		public SapApiException() { }
		public SapApiException(string messageInSapContext) : base(messageInSapContext) { }
		public SapApiException(string messageInSapContext, Exception ex) : base(messageInSapContext, ex) { }
	}
}
