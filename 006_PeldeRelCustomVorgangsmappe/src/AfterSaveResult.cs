/*
 * Result of the connector's AfterSave; the values are the connector's own codes, so its int
 * result casts directly.
 */
namespace PeldeRel.Custom.Vorgangsmappe
{
	/// <summary>
	/// Rückgabe-Werte des AfterSave-Handlers.
	/// </summary>
	public enum AfterSaveResult
	{
		Success = 0,
		UserCancelOperation = 2,
		NoAclRights = 4,
		Failure = 32
	}
}
