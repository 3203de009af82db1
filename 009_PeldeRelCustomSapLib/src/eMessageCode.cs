/*
 * Names the message ids of Messages that are shown by name: the index of the text in its table.
 */
namespace PeldeRel.Custom.SapLib
{
	public class eMessageCode
	{
		/// <summary>
		/// #VMA90103: the configuration file could not be read.
		/// </summary>
		public const int SettingsXMLNotFound = 3;
	}
}
