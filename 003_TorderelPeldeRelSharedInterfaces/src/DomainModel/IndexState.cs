/*
 * The index state (SysIndexState) of a DMS master-data row: a transferred row is ready for
 * indexing.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public enum IndexState
    {
        ReadyForIndexing = 0
    }
}
