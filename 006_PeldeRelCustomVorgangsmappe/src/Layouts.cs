/*
 * Where the preview is shown: off, below or right of the list, or in its own window.
 */
namespace PeldeRel.Custom.Vorgangsmappe
{
	/// <summary>
	/// Anzeigemodus der Vorschau.
	/// </summary>
	public enum Layouts
	{
		Aus,
		Unten,
		Rechts,
		Vollbild
	}
}
