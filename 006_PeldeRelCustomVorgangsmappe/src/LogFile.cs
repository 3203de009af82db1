/*
 * Writes a text log and echoes every entry to the console. The constructor creates or truncates
 * the file and writes a header with program, environment and path details, and only then turns
 * timestamps on. WriteLine and Write put a time stamp only at the start of a line, tracked by
 * bNewLine, so Write calls followed by WriteLine form one stamped line. Every call flushes, so the
 * file stays current.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;
using PeldeRel.Custom.Vorgangsmappe;

namespace PeldeRel.Custom.Vorgangsmappe
{
	#region LogFile
	/// <summary>
	/// Class for handling loggings
	/// </summary>
	public class LogFile : IDisposable
	{
		#region Data
		StreamWriter writer;
		bool bIncludeTimestamp;
		string strFilename;
		bool bNewLine = true;

		/// <summary>
		/// Computed once, when the class is first used: the configured log path plus a 14-digit
		/// timestamp of that moment, so each run gets its own file.
		/// </summary>
		public static readonly string DefaultFilename =
			(new PeldeRel.Custom.Vorgangsmappe.KonfigDB("K0000204")).LogPath +
								 Path.DirectorySeparatorChar + "Vorgangsmappe_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".log";
		#endregion


		#region ctor

		/// <summary>
		/// Parameterized constructor. The ctor gets a filename a parametern of the log-file to create a instance from this.
		/// </summary>
		public LogFile(string filename)
		{
			strFilename = filename;
			// false overwrites an existing file; Encoding.Unicode writes UTF-16.
			writer = new StreamWriter(filename, false, Encoding.Unicode);
			WriteLine("--------------------------------------------------------------------------------");
			WriteLine("{0} {1}\t\t{2}", Application.ProductName, Application.ProductVersion, DateTime.Now.ToString("F"));
			WriteLine();
			WriteLine("Command line: {0}", Environment.CommandLine);
			WriteLine("Log path:     {0}", Path.GetDirectoryName(filename));
			WriteLine("User name:    {0}", Environment.UserName);
			WriteLine("Machine name: {0}", Environment.MachineName);
			WriteLine("Temp path:    {0}", Path.GetTempPath());
			WriteLine(".NET runtime: {0}", Environment.Version);
			WriteLine("--------------------------------------------------------------------------------");
			// Header lines are written while bIncludeTimestamp still has its default false, so
			// they carry no time stamp.
			bIncludeTimestamp = true;
		}
		#endregion

		#region Properties
		// Time muss in der Log-Datei ein-/ausblendbar werden. 
		// IncludeTimestamp gibt an, ob die Ausgaben mit der aktuellen Zeit gekennzeichnet werden sollen.
		public bool IncludeTimestamp
		{
			get { return bIncludeTimestamp; }
			set { bIncludeTimestamp = value; }
		}
		#endregion

		#region Helper Function

		/// <summary>
		/// Returns the current time.
		/// </summary>
		/// <returns></returns>
		string GetCurrentTimeStamp()
		{
			return DateTime.Now.ToString("[HH:mm:ss] ");
		}
		#endregion

		#region public Methods: nötig für den Aufruf in Plugins z.B. (Label-Writing)
		public void WriteLine()
		{
			if (writer.BaseStream != null && writer.BaseStream.CanWrite)
				WriteLine(string.Empty);
		}

		public void WriteLine(string format, params object[] args)
		{
			if (writer.BaseStream != null && writer.BaseStream.CanWrite)
			{
				if (IncludeTimestamp && bNewLine)
				{
					Console.Write(GetCurrentTimeStamp());
					this.writer.Write(GetCurrentTimeStamp());
				}
				// no arguments or string to format would throw an exception 
				if (args != null && args.Any())
				{
					Console.WriteLine(format, args);
					writer.WriteLine(string.Format(format, args));
				}
				else	//bei einem String in Format als Mitgabe ist dieser nun auf jeden Fall vorhanden!
				{
					// Without arguments the text is written as it is, so braces in a message, e.g.
					// in exception text, are not read as placeholders.
					Console.WriteLine(format);
					writer.WriteLine(format);
				}
				bNewLine = true;
				writer.Flush();
			}
		}

		public void Write(string format, params object[] args)
		{
			if (writer.BaseStream != null && writer.BaseStream.CanWrite)
			{
				if (IncludeTimestamp && bNewLine)
				{
					Console.Write(GetCurrentTimeStamp());
					writer.Write(GetCurrentTimeStamp());
				}
				// no arguments or string to format would throw an exception 
				if (args != null && args.Any())
				{
					Console.Write(format, args);
					writer.Write(string.Format(format, args));
				}
				else
				{
					Console.Write(format);
					writer.Write(format);
				}
				// Leaves the line open: the next Write or WriteLine continues it without a new
				// stamp.
				bNewLine = false;
				writer.Flush();
			}
		}

		public void Close()
		{
			if (writer.BaseStream != null && writer.BaseStream.CanWrite)
			{
				writer.Flush();
				writer.Close();
			}
		}

		public void Dispose()
		{
			this.writer.Dispose();
		}
		#endregion
	}
	#endregion
}
