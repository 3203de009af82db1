/*
 * Signals a control process failure; the message constructor prefixes the given text with a fixed
 * type name.
 */
using System;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
	[Serializable]
	public class ControlProcessException : Exception
	{
		public ControlProcessException()
		{
		}

		public ControlProcessException(string message)
			: base("Torderel.PeldeRel.DocTrayPlugIn.Workflow.ControlProcessException: " + message)
		{
		}
	}
}
