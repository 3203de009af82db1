/*
 * A document of the binder tree: a leaf that carries the DMS address of the document.
 */
using System;

namespace PeldeRel.Custom.Vorgangsmappe.TreeLib
{
	/// <summary>
	/// Dokument der Vorgangsmappe.
	/// </summary>
	[Serializable]
	public class Document : Node
	{
		public string DocsUrl;

		public Document(string bezeichnung, string docsUrl, Guid id) : base(bezeichnung, id)
		{
			DocsUrl = docsUrl;
		}
	}
}
