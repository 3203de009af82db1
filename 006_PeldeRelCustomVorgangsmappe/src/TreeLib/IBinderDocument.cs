/*
 * What a connector reads from an open binder: the file it was saved to and the address of the DMS
 * document that holds it.
 */
namespace PeldeRel.Custom.Vorgangsmappe.TreeLib
{
	/// <summary>
	/// Vorgangsmappe, wie sie ein Connector sieht.
	/// </summary>
	public interface IBinderDocument
	{
		string FileName { get; set; }
		string DocsUrl { get; set; }
	}
}
