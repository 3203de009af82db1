/*
 * The other half of DdmaConnector: finds the DMS area that a batch of serial letters is filed in,
 * by its id, else its name, else the receiver group (FuB id) it serves, among the areas of the
 * classic DMS. Null when there is no such area.
 */
using TORDEREL.DMS.Interop.DVBSTDDDMA001;

namespace Torderel.PeldeRel.AppComponents.Office.Extension
{
	internal sealed partial class DdmaConnector
	{
		private static IDvBereich? SearchBereich(string? id, string? name, string? fuBId)
		{
			IDvDMS dms = new DvDMSClass();
			try
			{
				return dms.FindBereich(id, name, fuBId);
			}
			finally
			{
				ReleaseComInstance(dms);
			}
		}
	}
}
