/*
 * Internal side of a DMS document: its creation parameters and its write guard.
 */
namespace Torderel.PeldeRel.Shared.Base.PrivateInterfaces
{
    using Torderel.PeldeRel.Shared.Interfaces;

    public interface IDmsDocumentInternal : IInitializable
    {
        bool IsDocumentModifiable { get; }
    }
}
