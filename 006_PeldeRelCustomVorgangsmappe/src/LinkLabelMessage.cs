/*
 * One line of the error form: a text whose characters from LinkStart for LinkLength open Link.
 */
namespace PeldeRel.Custom.Vorgangsmappe
{
	public class LinkLabelMessage
	{
		public string Label { get; set; }
		public string Link { get; set; }
		public int LinkStart { get; set; }
		public int LinkLength { get; set; }
	}
}
