/*
 * Named profile or role with commands text, a description and a user-specific flag.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
	public interface IProfile
	{
		string Name { get; set; }
		string Commands { get; set; }
		string Description { get; set; }
		bool IsUserSpecific { get; set; }
		void Save();
	}
}
