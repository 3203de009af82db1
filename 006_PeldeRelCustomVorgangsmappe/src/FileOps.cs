/*
 * Static path helpers: they expand 8.3 short names through the Windows GetLongPathNameA call,
 * split a path into extension, directory and file name through FileInfo, delete a folder tree, and
 * shorten long paths for display with "..\" and "...".
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace PeldeRel.Custom.Vorgangsmappe
{
	/// <summary>
	/// Schnittstelle zu Windows
	/// </summary>
	public class FileOps
	{
		
		///<summary>
		/// liefert den langen Pfadnamen zu einem Pfadnamen im 8.3-Format
		///</summary>
		///<returns></returns>
		[DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = false)]
		private static extern int GetLongPathNameA(string strShortPathName, StringBuilder strLongPathName, int nMaxLen);

		/// <summary>
		/// Only the static members are used; the protected constructor keeps the class from being
		/// created outside derived types.
		/// </summary>
		protected FileOps()
		{
		}
		
		///<summary>
		/// liefert den vollen Dateinamen für einen Dateinamen übergeben als 8.3
		///</summary>
		///<returns></returns>
		public static string GetLongPathName(string strShortPathName)
		{
			StringBuilder strLongName = new StringBuilder(260);
			// The return value is ignored, so the result is whatever the call wrote into the
			// 260-character buffer, and an empty string if it wrote nothing.
			GetLongPathNameA(strShortPathName, strLongName, 260);
			return strLongName.ToString();
		}

		///<summary>
		/// liefert die Erweiterung einer Datei
		///</summary>
		///<returns></returns>
		public static string GetFileExtension(string strFile)
		{
			// Gives the extension without its dot, so "scan.tif" gives "tif"; no extension or an
			// invalid path gives an empty string, because exceptions are swallowed.
			string strExt = string.Empty;

			try 
      {
				FileInfo fi = new FileInfo(@strFile);				
				if (fi.Extension.Length > 0 && fi.Extension.StartsWith("."))
				{
					strExt = fi.Extension.Substring(1);
				}
			}
      catch 
      { 
			}
			return strExt;
		}

		///<summary>
		/// liefert das Verzeichnis zu einer Datei
		///</summary>
		///<returns></returns>
		public static string GetDirectory(string strFile)
		{
			string strDir = string.Empty;
			// Unlike GetFileExtension, an invalid path throws here; for a root such as "C:\",
			// DirectoryName is null.
			FileInfo fi   = new FileInfo(@strFile);
			strDir = fi.DirectoryName;
			return strDir;
		}

		///<summary>
		/// liefert nur den Dateinamen ohne Verzeichnis
		///</summary>
		///<returns></returns>
		public static string GetFilename(string strFile)
		{
			string sName = string.Empty;
			FileInfo fi   = new FileInfo(@strFile);
			sName = fi.Name;
			return sName;
		}

    /// <summary>
    /// delete Verzeichnisstruktur
    /// </summary>
    /// <param name="strPath"></param>
    public static void DeleteDirectory(string strPath)
    {
      // Deletes the folder and all of its contents; a missing folder is skipped, and any failure,
      // such as a locked file, is swallowed.
      try
      {
        if (System.IO.Directory.Exists(strPath))
        {
          System.IO.Directory.Delete(strPath, true);
        }
      }
      catch { }
    }

		///<summary>
		/// kürzt einen Dateinamen auf eine vorgebbare Länge z.B. für eine StatusBar
		///</summary>
		///<returns></returns>
		public static string GetShortFilename(string strFile, int nMaxLen)
		{
			string strData = strFile;
			int iPfadAnf = 0;

			if(strFile.Length <= nMaxLen)
			{
				return strFile;
			}

			// Laufwerk heraussuchen
			if(strFile.Substring(1,2) == @":\")
			{
				// For a drive path, the "C:\" prefix is kept and scanning starts after it.
				strData = strFile.Substring(0, 3);
				iPfadAnf = 3;
			}

			// Stammverzeichnis heraussuchen
			if(strFile.StartsWith(@"\\"))
			{
				// For a UNC path, only the two leading backslashes are kept as the prefix.
				strData = strFile.Substring(0, 2);
				iPfadAnf = 2;
			}

			// A path with neither prefix is returned unchanged, even when it is longer than
			// nMaxLen.
			if(iPfadAnf > 0)
			{
				// The "..\" marker is added only when a separator follows the first segment.
				int iFind = strFile.IndexOf('\\', iPfadAnf + 1);
				if(iFind > 0)
				{
					strData += @"..\";
				}

				int iSearch=0;
				int iRestLength=0;

				// Each pass moves iPfadAnf to the next separator and stops once the prefix plus
				// the remaining tail fits. With nMaxLen 25, "C:\Daten\Projekte\Kunde\bericht.pdf"
				// (35 characters) gets the prefix "C:\..\" (6). Cutting after "Daten\" leaves 32
				// characters and cutting after "Projekte\" leaves 23, so the result is
				// "C:\..\Kunde\bericht.pdf".
				do{
					iSearch = strFile.IndexOf('\\', iPfadAnf + 1);
					if(iSearch == -1)
					{
						// With no separator left, the file name itself is cut to the room left
						// after the prefix and "...": with the prefix "C:\..\" (6) and nMaxLen 20,
						// 11 characters of the name remain.
						strData += strFile.Substring(strFile.LastIndexOf('\\') + 1, (nMaxLen - strData.Length - 3)) + "...";
						return strData;
					}
					else if(iSearch > iPfadAnf)
					{
						iPfadAnf = iSearch;
					}	
					iRestLength=(strData.Length + strFile.Length - iSearch - 1);
				}while(iRestLength > nMaxLen);

				strData += strFile.Substring(iSearch + 1);
			}

			return strData;
		}

	}//end of class

}//end of namespace
