/*
 * Icon shown by the error form.
 */
namespace PeldeRel.Custom.Vorgangsmappe
{
	public enum ErrorViewIcon
	{
		Information,
		Warning,
		Error
	}
}
