/*
 * A folder of the binder tree: its label, its id and its children in display order.
 */
using System;
using System.Collections.Generic;

namespace PeldeRel.Custom.Vorgangsmappe.TreeLib
{
	/// <summary>
	/// Knoten (Ordner) der Vorgangsmappe.
	/// </summary>
	[Serializable]
	public class Node
	{
		public string Bezeichnung;
		public Guid Id;
		public Node Parent;
		/// <summary>
		/// Children in display order; null while the node has none.
		/// </summary>
		public List<Node> _subNodes;

		public Node(string bezeichnung, Guid id)
		{
			Bezeichnung = bezeichnung;
			Id = id;
		}

		internal void Add(Node node)
		{
			if (_subNodes == null)
			{
				_subNodes = new List<Node>();
			}
			node.Parent = this;
			_subNodes.Add(node);
		}
	}
}
