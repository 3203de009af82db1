/*
 * Reader component for binder files (.bnd), named in the settings file and created by its ProgID.
 * A binder file is XML: a "binder" root with the binder's DMS address, one "folder" for the root
 * folder and below it "folder" and "document" elements in display order.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace PeldeRel.Custom.Vorgangsmappe.TreeLib
{
	/// <summary>
	/// Liest und schreibt die Baumstruktur einer Vorgangsmappe.
	/// </summary>
	[ProgId("TreeLib.BndReader")]
	[ClassInterface(ClassInterfaceType.None)]
	public class BndReader
	{
		public Tree OpenTree(string strFile)
		{
			XmlDocument xml = new XmlDocument();
			xml.Load(strFile);
			XmlElement root = (XmlElement)xml.DocumentElement.SelectSingleNode("folder");
			Tree tree = new Tree();
			tree.DocsUrl = xml.DocumentElement.GetAttribute("docsUrl");
			tree._rootNode.Bezeichnung = root.GetAttribute("name");
			ReadNodes(tree, root);
			return tree;
		}

		private static void ReadNodes(Tree tree, XmlElement folder)
		{
			foreach (XmlElement element in folder.SelectNodes("folder|document"))
			{
				Guid id = Guid.Parse(element.GetAttribute("id"));
				if (element.Name == "document")
				{
					tree.AddDocument(element.GetAttribute("name"), element.GetAttribute("docsUrl"), id);
				}
				else
				{
					tree.AddFolder(element.GetAttribute("name"), id);
					tree.MoveDown(element.GetAttribute("name"), id);
					ReadNodes(tree, element);
					tree.MoveUp();
				}
			}
		}

		public bool SaveTree(string strFile, Tree tree)
		{
			XmlDocument xml = new XmlDocument();
			XmlElement binder = xml.CreateElement("binder");
			binder.SetAttribute("docsUrl", tree.DocsUrl ?? string.Empty);
			xml.AppendChild(binder);
			WriteNode(xml, binder, tree._rootNode);
			xml.Save(strFile);
			return true;
		}

		private static void WriteNode(XmlDocument xml, XmlElement parent, Node node)
		{
			Document document = node as Document;
			XmlElement element = xml.CreateElement(document != null ? "document" : "folder");
			element.SetAttribute("name", node.Bezeichnung);
			element.SetAttribute("id", node.Id.ToString());
			if (document != null)
			{
				element.SetAttribute("docsUrl", document.DocsUrl);
			}
			parent.AppendChild(element);
			if (node._subNodes != null)
			{
				foreach (Node child in node._subNodes)
				{
					WriteNode(xml, element, child);
				}
			}
		}
	}
}
