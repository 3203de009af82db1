/*
 * The convert-service or print call that the print dialog's background worker makes.
 */
namespace PeldeRel.Custom.Vorgangsmappe
{
	public enum BackgroundWorkerAction
	{
		CanConvert,
		ConvertPdfToPdfa,
		ConvertToPdf,
		ConvertToPdfa,
		ConvertToTif,
		MergePdf,
		MergePdfa,
		MergeTif,
		SetPasswordToPdF,
		Print,
		Error
	}
}
