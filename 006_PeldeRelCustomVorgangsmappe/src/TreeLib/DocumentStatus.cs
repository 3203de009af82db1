/*
 * Status of a binder document as the connector reports it; the values are the connector's own
 * codes, so its int results cast directly.
 */
namespace PeldeRel.Custom.Vorgangsmappe.TreeLib
{
	/// <summary>
	/// Dokument-Status.
	/// </summary>
	public enum DocumentStatus
	{
		Accessible = 0,
		LinkDocument = 2,
		CheckedOut = 4,
		InAccessible = 32
	}
}
