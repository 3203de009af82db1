/*
 * Defines the serializable tree node for a folder, which carries only its label and icon indexes.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;

namespace PeldeRel.Custom.Vorgangsmappe
{
	/// <summary>
	/// Beinhaltet die Klasse FolderNode eines TreeNodes der Vorgangsmappe.
	/// Diese Klasse ist von TreeNode abgeleitet und beinhaltet alle Members, die zur Sicherung eines Folder-TreeNodes notwendig sind.
	/// Verwendung: Vorgangsmappe
	/// </summary>
	[Serializable]
		internal class FolderNode : TreeNode
	{
		/// <summary>
		/// Konstruktor der Klasse FolderNode
		/// </summary>
    public FolderNode()
		{
		}

		/// <summary>
		/// überladener Konstruktor der Klasse
		/// </summary>
		/// <param name="sBezeichnung"></param>
		public FolderNode(string sBezeichnung):base(sBezeichnung)
		{
            Text = sBezeichnung;
			// The node shows image 0 normally and image 1 while selected, taken from the tree's
			// image list.
			ImageIndex=0;
			SelectedImageIndex = 1;
		}
	}	
}//end of namespace
