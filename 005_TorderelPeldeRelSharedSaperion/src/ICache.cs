/*
 * Server cache with object count, space used, a default flag and a media list; Commit, Delete and
 * Refresh return bool.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface ICache
    {
        string Name { get; }
        int ObjectCount { get; }
        int SpaceUsed { get; }
        bool Default { get; set; }
        string MediaList { get; set; }
        bool Commit();
        bool Delete();
        bool Refresh();
    }
}
