/*
 * Kind of IMask, with None as zero, then index, query and protocol masks.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
	public enum MaskType
	{
		None = 0,
		IndexMask,
		QueryMask,
		ProtocolMask
	}
}
