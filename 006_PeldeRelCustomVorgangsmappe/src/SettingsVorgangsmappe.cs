/*
 * Reads the settings file Vorgangsmappe.xml in the data path of ConfigDB component K0000204, the
 * file the connector also reads its field maps from. Per file extension a "document" element names
 * the connector (source) and the reader component by ProgID, the grid columns with caption, type
 * and an optional mapped viewer field. The root's attributes switch the debug log and the tree
 * status icons.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;

namespace PeldeRel.Custom.Vorgangsmappe
{
	/// <summary>
	/// Einstellungen der Vorgangsmappe.
	/// </summary>
	public class SettingsVorgangsmappe
	{
		public static readonly string _strFilename = Path.Combine(new KonfigDB("K0000204").DataPath, "Vorgangsmappe.xml");
		private static XmlDocument _xmlDocument;

		protected SettingsVorgangsmappe()
		{
		}

		/// <summary>
		/// True when the file exists, is XML and has a document element for binders ("bnd").
		/// </summary>
		public static bool VerifySettingsFile()
		{
			try
			{
				return File.Exists(_strFilename) && GetDocumentNode("bnd") != null;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private static XmlElement Root
		{
			get
			{
				if (_xmlDocument == null)
				{
					XmlDocument xml = new XmlDocument();
					xml.Load(_strFilename);
					_xmlDocument = xml;
				}
				return _xmlDocument.DocumentElement;
			}
		}

		private static XmlElement GetDocumentNode(string strFileExt)
		{
			return (XmlElement)Root.SelectSingleNode("document[@type='" + (strFileExt ?? string.Empty).ToLower() + "']");
		}

		private static string GetDocumentAttribute(string strFileExt, string strAttribute)
		{
			XmlElement node = GetDocumentNode(strFileExt);
			return node == null ? string.Empty : node.GetAttribute(strAttribute);
		}

		/// <summary>
		/// ProgID of the connector that reaches the DMS for this file type.
		/// </summary>
		public static string GetSourceComponent(string strFileExt)
		{
			return GetDocumentAttribute(strFileExt, "source");
		}

		/// <summary>
		/// ProgID of the component that reads and writes files of this type.
		/// </summary>
		public static string GetReaderComponent(string strFileExt)
		{
			return GetDocumentAttribute(strFileExt, "reader");
		}

		public static bool GetDebugState()
		{
			return Root.GetAttribute("debug") == "1";
		}

		public static bool TreeIconsEnabled()
		{
			return Root.GetAttribute("treeIcons") == "1";
		}

		/// <summary>
		/// New grid columns for this file type, in the order of the file.
		/// </summary>
		public static DataColumn[] GetDataColumns(string strFileExt)
		{
			XmlElement node = GetDocumentNode(strFileExt);
			if (node == null)
			{
				return null;
			}
			List<DataColumn> columns = new List<DataColumn>();
			foreach (XmlElement column in node.SelectNodes("columns/column"))
			{
				string type = column.GetAttribute("type");
				columns.Add(new DataColumn(column.GetAttribute("name"), Type.GetType(type == string.Empty ? "System.String" : type, true))
				{
					Caption = column.GetAttribute("caption")
				});
			}
			return columns.ToArray();
		}

		/// <summary>
		/// Viewer field shown in a column that has no index data, e.g. "viewer.position".
		/// </summary>
		public static string GetMappedField(string strFileExt, string strColumnName)
		{
			XmlElement node = GetDocumentNode(strFileExt);
			XmlElement column = node == null ? null : (XmlElement)node.SelectSingleNode("columns/column[@name='" + strColumnName + "']");
			return column == null ? string.Empty : column.GetAttribute("map");
		}
	}
}
