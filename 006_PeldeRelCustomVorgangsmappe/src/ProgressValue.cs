/*
 * Fixed points of the progress bar: converting the documents fills it up to Convert percent, the
 * later phases report 75, 85, 95 and 100.
 */
namespace PeldeRel.Custom.Vorgangsmappe
{
	public enum ProgressValue
	{
		Convert = 70
	}
}
