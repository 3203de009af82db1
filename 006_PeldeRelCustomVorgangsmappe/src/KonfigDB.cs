/*
 * Reads and writes this tool's settings in a configuration database component chosen by the ID
 * given to the constructor. Every getter first tries the current-user application section, then
 * the machine section, and finally a fixed default, while every setter writes to the current-user
 * section only. The private get helpers turn any failure into false, whereas the set helpers let
 * exceptions reach the caller. The component is fetched once, cached, and also supplies the data,
 * configuration, program and log paths.
 */
using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using Torderel.ConfigDB;

namespace PeldeRel.Custom.Vorgangsmappe
{
	#region KonfigDB

	/// <summary>
	/// Class for handling KonfigDB
	/// </summary>
	public class KonfigDB
	{
		#region Data
		/// <summary>
		/// Reference to DFL component
		/// </summary>
		private IConfigComponent _configComponent;

		/// <summary>
		/// Lese Standard-ID bei initialisierung
		/// </summary>
		private string ID = "K0000204";
		#endregion


		#region ctor

		/// <summary>
		/// Parameterized constructor. The ctor gets a BackendID to create a instance from this.
		/// </summary>
		public KonfigDB(string compID)
		{
			ID = compID;
		}
		#endregion


		#region GetComponent
		/// <summary>
		/// Aktiviert die DFL-KonfigDB
		/// </summary>
		private IConfigComponent GetComponent()
		{
			// Fetched on first use; while the lookup has yielded null, the next call tries again.
			if (_configComponent == null)
			{
				#region DFL
				ConfigDBApplication dbApp = new ConfigDBApplication();

				// The component is taken inside the callback that receives the database manager
				// and kept in the field for later calls.
				dbApp.Run(delegate(IConfigDBManager configDBManager)
				{
					var configDB = configDBManager.ConfigDB;
					_configComponent = configDB.GetComponent(ID);
				}
				);
				#endregion

			}

			return _configComponent;
		}

		public string DataPath
		{
			get
			{
				try
				{
					// Any failure in this chain, such as a missing "Data" category, gives an empty
					// string; the other path properties do not catch.
					return GetComponent().GetDataCategory("Data").GetActiveDirectory().Path;
				}
				catch (Exception)
				{
					return string.Empty;
				}
			}
		}

		public string ConfigPath
		{
			get
			{
				return GetComponent().ConfigPath;
			}
		}

		public string ProgPath
		{
			get
			{
				return GetComponent().ProgPath;
			}
		}
		public string LogPath
		{
			get
			{
				return GetComponent().LogPath;
			}
		}
		#endregion


		#region Lese/Schreibmethoden KonfigDB
		enum RegZweig
		{
			HKeyLocalMachine,
			HKeyCurrentUser
		};
		/// <summary>
		/// Any failure along the path, whether a missing key or entry or a value that cannot be
		/// cast to uint, yields false with nValue 0, so callers can fall back to another section or
		/// a default.
		/// </summary>
		private bool GetUnsignedInt(RegZweig regZweig, string strSubKey, string strEntry, out uint nValue)
		{
			try
			{
				IConfigKey mainKey;
				if (regZweig == RegZweig.HKeyCurrentUser)
					mainKey = GetComponent().GetAppSectionCurrentUser(ConfigKeySection.cksApplication);
				else
					mainKey = GetComponent().GetAppSectionMachine(ConfigKeySection.cksApplication);
				IConfigKey subKey = mainKey.GetKey(strSubKey);
				IConfigEntry entry = subKey.GetEntry(strEntry);
				nValue = (uint)entry.Value;
				return true;
			}
			catch
			{
				nValue = 0;
				return false;
			}
		}

		/// <summary>
		/// Without a catch, a missing key or a failing write surfaces to the caller.
		/// </summary>
		private void SetUnsignedInt(RegZweig regZweig, string strSubKey, string strEntry, uint nValue)
		{
			IConfigKey mainKey;
			if (regZweig == RegZweig.HKeyCurrentUser)
				mainKey = GetComponent().GetAppSectionCurrentUser(ConfigKeySection.cksApplication);
			else
				mainKey = GetComponent().GetAppSectionMachine(ConfigKeySection.cksApplication);
			IConfigKey subKey = mainKey.GetKey(strSubKey);
			IConfigEntry entry = subKey.GetEntry(strEntry);
			entry.Value = nValue;
		}

		private void SetString(RegZweig regZweig, string strSubKey, string strEntry, string strValue)
		{
			IConfigKey mainKey;
			if (regZweig == RegZweig.HKeyCurrentUser)
				mainKey = GetComponent().GetAppSectionCurrentUser(ConfigKeySection.cksApplication);
			else
				mainKey = GetComponent().GetAppSectionMachine(ConfigKeySection.cksApplication);
			IConfigKey subKey = mainKey.GetKey(strSubKey);
			IConfigEntry entry = subKey.GetEntry(strEntry);
			entry.Value = strValue;
		}

		/// <summary>
		/// strValue is emptied before the attempt, so a failed read gives false and an empty
		/// string.
		/// </summary>
		private bool GetString(RegZweig regZweig, string strSubKey, string strEntry, out string strValue)
		{
			strValue = "";
			try
			{
				IConfigKey mainKey;
				if (regZweig == RegZweig.HKeyCurrentUser)
					mainKey = GetComponent().GetAppSectionCurrentUser(ConfigKeySection.cksApplication);
				else
					mainKey = GetComponent().GetAppSectionMachine(ConfigKeySection.cksApplication);
				IConfigKey subKey = mainKey.GetKey(strSubKey);
				IConfigEntry entry = subKey.GetEntry(strEntry);
				strValue = entry.Value.ToString();
				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion

		#region Einstellmethoden
		public Layouts GetLayout()
		{
			uint nValue;
			// Example: no user entry and a machine value of 2 gives Rechts; both missing gives 1,
			// Unten; a stored 7 also ends at Unten through the default case.
			if (!GetUnsignedInt(RegZweig.HKeyCurrentUser, "Layout", "Layout", out nValue))
				if (!GetUnsignedInt(RegZweig.HKeyLocalMachine, "Layout", "Layout", out nValue))
					nValue = 1;
			switch (nValue)
			{
				case 0:
					return Layouts.Aus;
				case 1:
					return Layouts.Unten;
				case 2:
					return Layouts.Rechts;
				case 3:
					return Layouts.Vollbild;
				default:
					return Layouts.Unten;
			}
		}

		public void SetLayout(Layouts layout)
		{
			uint nValue;
			switch (layout)
			{
				case Layouts.Aus:
					nValue = 0;
					break;
				case Layouts.Unten:
					nValue = 1;
					break;
				case Layouts.Rechts:
					nValue = 2;
					break;
				case Layouts.Vollbild:
					nValue = 3;
					break;
				default:
					nValue = 1;
					break;
			}
			// Written for the current user only; the machine value stays as the fallback for users
			// without their own entry.
			SetUnsignedInt(RegZweig.HKeyCurrentUser, "Layout", "Layout", nValue);
		}

		public bool GetControlBarVisible()
		{
			uint nValue;
			if (!GetUnsignedInt(RegZweig.HKeyCurrentUser, "ControlBar", "ControlBar", out nValue))
				if (!GetUnsignedInt(RegZweig.HKeyLocalMachine, "ControlBar", "ControlBar", out nValue))
					nValue = 1;
			// Only exactly 1 means visible: a stored 0 or 2 both give false, while a value missing
			// in both sections gives true.
			if (nValue == 1) return true;	//nValue gleich 0 dann false
			else return false;
		}

		public void SetControlBarVisible(bool bVisible)
		{
			uint nValue;
			if (bVisible) nValue = 1;
			else nValue = 0;
			this.SetUnsignedInt(RegZweig.HKeyCurrentUser, "ControlBar", "ControlBar", nValue);
		}

		/// <summary>
		/// Per-field entries live under DocumentType\type\field, e.g. type "X" and field "Y" read
		/// "DocumentType\X\Y"; only the user section is read, with default position 1.
		/// </summary>
		public uint GetColumnPosition(string strDocType, string strFieldName)
		{
			uint nValue;
			string strSubKey = "DocumentType\\" + strDocType;
			if (!GetUnsignedInt(RegZweig.HKeyCurrentUser, strSubKey + "\\" + strFieldName, "Position", out nValue))
				nValue = 1;
			return nValue;
		}

		public void SetColumnPosition(string strDocType, string strFieldName, uint nPosition)
		{
			string strSubKey = "DocumentType\\" + strDocType;
			SetUnsignedInt(RegZweig.HKeyCurrentUser, strSubKey + "\\" + strFieldName, "Position", nPosition);
		}

		public uint GetColumnWidth(string strDocType, string strFieldName)
		{
			uint nValue;
			string strSubKey = "DocumentType\\" + strDocType;
			// Default width is 80 when the user has no stored value.
			if (!GetUnsignedInt(RegZweig.HKeyCurrentUser, strSubKey + "\\" + strFieldName, "Width", out nValue))
				nValue = 80;
			return nValue;
		}

		public void SetColumnWidth(string strDocType, string strFieldName, uint nWidth)
		{
			string strSubKey = "DocumentType\\" + strDocType;
			SetUnsignedInt(RegZweig.HKeyCurrentUser, strSubKey + "\\" + strFieldName, "Width", nWidth);
		}
		#endregion

		#region History
		/// <summary>
		/// The list is stored as FilesCount plus entries File1 to FileN; a missing or zero count
		/// returns null instead of an empty collection, and an unreadable File entry is added as an
		/// empty string.
		/// </summary>
		public StringCollection GetRecentFiles()
		{
			uint nCount;
			if (GetUnsignedInt(RegZweig.HKeyCurrentUser, "Recent File List", "FilesCount", out nCount) && nCount > 0)
			{
				StringCollection files = new StringCollection();
				for (int i = 1; i <= nCount; i++)
				{
					string strFilename;
					this.GetString(RegZweig.HKeyCurrentUser, "Recent File List", "File" + i, out strFilename);
					files.Add(strFilename);
				}
				return files;
			}
			return null;
		}

		public void AddRecentFile(string strFile)
		{
			// Without a stored list nothing is written, so this only reorders and refreshes an
			// existing list.
			StringCollection collection = this.GetRecentFiles();
			if (collection != null)
			{
				if (collection.Contains(strFile)) collection.Remove(strFile);
				collection.Insert(0, strFile);
				uint nCount;
				if (!GetUnsignedInt(RegZweig.HKeyCurrentUser, "Recent File List", "FilesCount", out nCount))
					nCount = 0;
				// The stored count is never raised, so the oldest entry drops off. Example: count
				// 3 with A,B,C; adding B writes B,A,C, while adding D builds D,A,B,C and writes
				// only D,A,B.
				if (collection.Count < nCount) nCount = (uint)collection.Count;
				for (int i = 1; i <= nCount; i++)
					this.SetString(RegZweig.HKeyCurrentUser, "Recent File List", "File" + i, collection[i - 1]);
			}
		}
		#endregion
	}
	#endregion
}
