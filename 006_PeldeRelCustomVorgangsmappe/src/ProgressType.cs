/*
 * What the progress window reports on: printing or a conversion.
 */
namespace PeldeRel.Custom.Vorgangsmappe
{
	public enum ProgressType
	{
		Print,
		PdfConvert,
		TiffConvert,
		JpegConvert
	}
}
