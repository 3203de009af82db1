/*
 * Reads INI values the way the Win32 GetPrivateProfileString call does, written in managed code
 * so that it also runs where no kernel32 exists: section and key are matched without regard to
 * case, the value is trimmed and loses one pair of enclosing quotes, and a missing file, section
 * or key gives the default text. The result is cut to size - 1 characters and its length returned.
 */
using System;
using System.IO;
using System.Text;

namespace RechteDMSVerz
{
	internal static class NativeMethods
	{
		internal static int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder returnedString, int size, string filePath)
		{
			var value = defaultValue ?? string.Empty;
			if (File.Exists(filePath))
			{
				var inSection = false;
				foreach (var rawLine in File.ReadAllLines(filePath, Encoding.Default))
				{
					var line = rawLine.Trim();
					if (line.StartsWith("[") && line.EndsWith("]"))
					{
						inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
						continue;
					}

					var separator = line.IndexOf('=');
					if (inSection && separator > 0 && string.Equals(line.Substring(0, separator).Trim(), key, StringComparison.OrdinalIgnoreCase))
					{
						value = line.Substring(separator + 1).Trim();
						if (value.Length > 1 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
						{
							value = value.Substring(1, value.Length - 2);
						}
						break;
					}
				}
			}

			if (value.Length > size - 1)
			{
				value = value.Substring(0, Math.Max(size - 1, 0));
			}

			returnedString.Clear();
			returnedString.Append(value);
			return value.Length;
		}
	}
}
