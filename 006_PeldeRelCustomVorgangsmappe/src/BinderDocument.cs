/*
 * The open binder: the file it was read from or saved to, its extension (which picks the
 * connector), the DMS address of the archived binder and its tree.
 */
using PeldeRel.Custom.Vorgangsmappe.TreeLib;

namespace PeldeRel.Custom.Vorgangsmappe
{
	/// <summary>
	/// Vorgangsmappe mit Datei, Erweiterung, DMS-Adresse und Baumstruktur.
	/// </summary>
	public class BinderDocument : IBinderDocument
	{
		public string FileName { get; set; } = string.Empty;
		public string FileExt { get; set; }
		public string DocsUrl { get; set; } = string.Empty;
		public Tree BndTree { get; set; }
	}
}
