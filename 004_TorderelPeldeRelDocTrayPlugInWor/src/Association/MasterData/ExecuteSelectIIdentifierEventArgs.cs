/*
 * Carries the item a person chose in the browsing dialog to the OnExecuteSelectIIdentifier
 * listeners; a listener sets Canceled to refuse the choice and keep the dialog open.
 */
using System;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData
{
	public class ExecuteSelectIIdentifierEventArgs : EventArgs
	{
		public ExecuteSelectIIdentifierEventArgs(IIdentifier identifier)
		{
			Identifier = identifier;
		}

		public IIdentifier Identifier { get; set; }

		public bool Canceled { get; set; }
	}
}
