namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.DmsExtendedTooltip
{
    /// <summary>
    /// Defines where the tooltip should be shown.
    /// </summary>
    public enum DmsExtendedTooltipPosition
	{
		/// <summary>
		/// Shows the tooltip above the target control.
		/// </summary>
		Above,

		/// <summary>
		/// Shows the tooltip under the target control.
		/// </summary>
		Under
	}
}
