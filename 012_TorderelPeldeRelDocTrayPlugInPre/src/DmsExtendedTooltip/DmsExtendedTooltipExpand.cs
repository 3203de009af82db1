namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.DmsExtendedTooltip
{
	/// <summary>
	/// Defines how the tooltip expands (to the left or to the right) depending on the available screen space)
	/// </summary>
	public enum DmsExtendedTooltipExpand
	{
		/// <summary>
		/// Expands to the right.
		/// </summary>
		ToRight,

		/// <summary>
		/// Expands to the left.
		/// </summary>
		ToLeft,

		/// <summary>
		/// Expands to the right (same as ToRight).
		/// </summary>
		Right = ToRight
	}
}
