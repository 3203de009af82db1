/*
 * The program's images: every icon is the blank placeholder Blank.ico, embedded beside this file.
 */
using System.Drawing;

namespace Vorgangsmappe.Properties
{
	/// <summary>
	/// Symbole der Vorgangsmappe (leere Platzhalter).
	/// </summary>
	internal class Resources
	{
		/// <summary>
		/// Each read opens the embedded resource Vorgangsmappe.Properties.Blank.ico and builds a
		/// new Icon from it. The using disposes the stream once the Icon exists, so every caller
		/// gets its own Icon object.
		/// </summary>
		private static Icon Blank
		{
			get
			{
				using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("Vorgangsmappe.Properties.Blank.ico"))
				{
					return new Icon(stream);
				}
			}
		}

		/// <summary>
		/// Every named icon returns Blank, so all of them look alike. To give one its own image,
		/// this getter must return a different resource.
		/// </summary>
		internal static Icon New { get { return Blank; } }
		internal static Icon Open { get { return Blank; } }
		internal static Icon Save { get { return Blank; } }
		internal static Icon SaveAs { get { return Blank; } }
		internal static Icon Print { get { return Blank; } }
		internal static Icon Cut { get { return Blank; } }
		internal static Icon Copy { get { return Blank; } }
		internal static Icon Paste { get { return Blank; } }
		internal static Icon Delete { get { return Blank; } }
		internal static Icon Document { get { return Blank; } }
		internal static Icon FolderClosed { get { return Blank; } }
		internal static Icon FolderOpen { get { return Blank; } }
		internal static Icon Edit { get { return Blank; } }
		internal static Icon Index { get { return Blank; } }
		internal static Icon Structure { get { return Blank; } }
		internal static Icon Hoeherstufen { get { return Blank; } }
		internal static Icon Tieferstufen { get { return Blank; } }
		internal static Icon Aufwaerts { get { return Blank; } }
		internal static Icon Abwaerts { get { return Blank; } }
		internal static Icon TileVertically { get { return Blank; } }
		internal static Icon TileHorizontally { get { return Blank; } }
		internal static Icon Checkout { get { return Blank; } }
		internal static Icon Secured { get { return Blank; } }
		internal static Icon Link { get { return Blank; } }
		internal static Icon Ordner { get { return Blank; } }
		/// <summary>
		/// Both bitmaps are made from a fresh Blank through ToBitmap, which keeps the icon's own
		/// size. Nothing here scales them to the 16x16 their names state.
		/// </summary>
		internal static Bitmap FI_Ordner_16x16 { get { return Blank.ToBitmap(); } }
		internal static Bitmap FI_Eigenschaften_16x16 { get { return Blank.ToBitmap(); } }
	}
}
