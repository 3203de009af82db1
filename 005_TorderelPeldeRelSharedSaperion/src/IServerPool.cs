/*
 * Server pool with a medium and a MaxUse limit that counts as a percentage when MaxUsePercent is
 * set.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IServerPool
    {
        int MaxUse { get; set; }
        bool MaxUsePercent { get; set; }
        string Name { get; set; }
        IMedium Medium { get; set; }
        bool Refresh();
        bool Delete();
    }
}
