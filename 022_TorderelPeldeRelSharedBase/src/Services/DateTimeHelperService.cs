/*
 * Builds an ODBC timestamp literal for SQL statements from the local clock, cut to whole seconds.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Services;

namespace Torderel.PeldeRel.Shared.Base.Services
{
	/// <summary>
	/// Dieser Service stellt Hilfsfunktionen für Datumswerte bereit.
	/// </summary>
	[DmsService( typeof ( IDateTimeHelperService ) )]
	public sealed class DateTimeHelperService : IDateTimeHelperService
	{
		#region IDateTimeHelperService Members

		/// <summary>
		/// Erzeugt einen SQL-Statement Datumsstring im Format {ts '2005-06-24 16:24:39'}
		/// </summary>
		public string GiveDateFormatForSysTimeStamp()
		{
			// One read of the clock feeds both the date part and the time part, so they cannot
			// come from different moments.
			var now = DateTime.Now;

			//Der String muss unbedingt dem folgenden Format entsprechen, da sonst die Where-Klausel im Statement
			//seltsame Ergebnisse liefert ':00' am Ende des Datums löscht.
			var despath = "{{ ts '{0:yyyy-MM-dd} {1:HH:mm:ss}' }}";

			// A time of 16:24:39.8 is written as 16:24:39 with no fraction. The doubled braces
			// print as single ones, giving "{ ts 'yyyy-MM-dd HH:mm:ss' }" with a space inside each
			// brace.
			var nowTs = string.Format( despath, now, now );

			return nowTs;
		}

		#endregion
	}
}
