/*
 * Defines the serializable tree node for a document, which keeps the document's address in DocsUrl
 * next to its label. The constructors set icon indexes from the tree's image list, optionally
 * chosen by DocumentStatus, and Clone carries DocsUrl over to copies.
 */
using System;
using System.Windows.Forms;
using PeldeRel.Custom.Vorgangsmappe.TreeLib;

namespace PeldeRel.Custom.Vorgangsmappe
{
	/// <summary>
	/// Beinhaltet die Klasse DocumentNode eines TreeNodes der Vorgangsmappe.
	/// Diese Klasse ist von TreeNode abgeleitet und beinhaltet alle Members, die zur Sicherung eines Document-TreeNodes notwendig sind.
	/// Verwendung: Vorgangsmappe
	/// </summary>
	[Serializable]
	internal class DocumentNode : TreeNode
	{
		private string _strDocsUrl;
		/// <summary>
		/// Address of the document shown by this node; the parameterless constructor leaves it
		/// null.
		/// </summary>
		public string DocsUrl
		{
			get {return _strDocsUrl;}
			set {_strDocsUrl = value;}
		}

		/// <summary>
		/// Konstruktor der Klasse DocumentNode
		/// </summary>
		public DocumentNode()
		{ }

		/// <summary>
		/// Konstruktor der Klasse DocumentNode
		/// </summary>
		/// <param name="strBetreff"></param>
		/// <param name="strDocsUrl"></param>
		public DocumentNode(string strBetreff, string strDocsUrl):base(strBetreff)
		{
            DocsUrl = strDocsUrl;
			// Image 2 is used for both the normal and the selected state.
			ImageIndex=2;
			SelectedImageIndex=2;
		}

    /// <summary>
    /// Konstruktor der Klasse DocumentNode mit des StatusImage
    /// </summary>
    /// <param name="strBetreff"></param>
    /// <param name="strDocsUrl"></param>
    public DocumentNode(string strBetreff, string strDocsUrl, DocumentStatus status) :
      this(strBetreff, strDocsUrl)
    {
      // CheckedOut switches to image 3; InAccessible and LinkDocument set the same image 2 as the
      // chained constructor, and any other status keeps that image as well.
      switch (status)
      {
        case DocumentStatus.CheckedOut:
          ImageIndex = 3;
          SelectedImageIndex = 3;
          break;
        case DocumentStatus.InAccessible:
        case DocumentStatus.LinkDocument:
          ImageIndex = 2;
          SelectedImageIndex = 2;
          break;
      }
    }

		/// <summary>
		/// überschriebene clone-methode
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			// TreeNode.Clone creates the copy through the runtime type's parameterless
			// constructor, so the cast holds and that constructor must stay; only TreeNode state
			// is copied, so DocsUrl is assigned here.
			DocumentNode node = (DocumentNode) base.Clone();
			node.DocsUrl = DocsUrl;
			return node;			
		}
  }
}//end of namespace
