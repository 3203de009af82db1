/*
 * Gives static access to paths from a configuration component looked up by the ID below. The
 * component is fetched on first use inside a ConfigDBApplication.Run callback, then cached in a
 * static field that all members share. DataPath turns any failure into an empty string, while
 * LogPath, ConfigPath and IsLocalDataPath let lookup exceptions reach the caller.
 */
using System.Windows.Forms;
using Torderel.ConfigDB;
namespace PeldeRel.Custom.SapLib
{
	public class KonfigDB
	{
		protected KonfigDB() {}
		/// <summary>
		/// ID der Konfigurations-Komponente von Docuware
		/// </summary>
		public static readonly string ID = "K0000204";
		static IConfigComponent _configComponent = null;

		static IConfigComponent GetComponent()
		{
			// Only the first call runs the callback; later calls return the cached component. If
			// the callback leaves it null, the next call tries again.
			if( _configComponent == null )
			{
				ConfigDBApplication app = new ConfigDBApplication();
				app.Run( delegate( IConfigDBManager configDBManager )
				{
					_configComponent = configDBManager.ConfigDB.GetComponent(ID);
				} );
			}
			return _configComponent;
		}
		/// <summary>
		/// Pfad in dem Docuware seine Indexdaten ablegt 
		/// </summary>
		public static string DataPath
		{
			get
			{
				try
				{
					return GetComponent().GetDataCategory("Data")
						.GetActiveDirectory().Path;
				}
				catch
				{
					return string.Empty;
				}
			}
			
		}

		/// <summary>
		/// Pfad in dem Docuware seine Logs ablegt 
		/// </summary>
		public static string LogPath
		{
			get
			{
				return GetComponent().LogPath;
			}
		}

		/// <summary>
		/// Pfad in dem Docuware Daten wie z.B. Systemeinstellungen ablegt
		/// </summary>
		public static string ConfigPath
		{
			get
			{
				return GetComponent().ConfigPath;
			}
		}
		/// <summary>
		/// Prüft, ob das Datenverzeichnis lokal liegt (kein Rechnername gesetzt).
		/// </summary>
		public static bool IsLocalDataPath() 
		{
			bool isLocal = false;
			if( GetComponent().GetDataCategory("Data").GetActiveDirectory().MachineName == string.Empty)
				isLocal = true;
			return isLocal;
		}
	}
}
