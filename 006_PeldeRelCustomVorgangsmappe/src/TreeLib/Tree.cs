/*
 * The binder as a tree of folders and documents, built through a cursor: AddFolder and
 * AddDocument add at the cursor's level, MoveDown enters the named folder, MoveUp leaves it.
 * DocsUrl is the DMS address of the binder itself.
 */
using System;

namespace PeldeRel.Custom.Vorgangsmappe.TreeLib
{
	/// <summary>
	/// Baumstruktur der Vorgangsmappe.
	/// </summary>
	[Serializable]
	public class Tree
	{
		public Node _rootNode = new Node("Unbenannt", Guid.NewGuid());
		public string DocsUrl;
		private Node _current;

		public Tree()
		{
			_current = _rootNode;
		}

		public void AddFolder(string bezeichnung, Guid id)
		{
			_current.Add(new Node(bezeichnung, id));
		}

		public void AddDocument(string bezeichnung, string docsUrl, Guid id)
		{
			_current.Add(new Document(bezeichnung, docsUrl, id));
		}

		/// <summary>
		/// Enters the folder with this id (or, failing that, the last folder with this label) of
		/// the current level.
		/// </summary>
		public void MoveDown(string bezeichnung, Guid id)
		{
			Node target = _current._subNodes?.Find(n => !(n is Document) && n.Id == id)
				?? _current._subNodes?.FindLast(n => !(n is Document) && n.Bezeichnung == bezeichnung);
			if (target == null)
			{
				throw new InvalidOperationException("Ordner \"" + bezeichnung + "\" existiert nicht.");
			}
			_current = target;
		}

		public void MoveUp()
		{
			if (_current.Parent != null)
			{
				_current = _current.Parent;
			}
		}
	}
}
