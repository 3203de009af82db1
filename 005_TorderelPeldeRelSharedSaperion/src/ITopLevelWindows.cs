/*
 * Top-level window with a caption and a handle, the handle held as a long.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
	public interface ITopLevelWindows
	{
		string Caption { get; }
        long HWnd { get; }
    }
}
