/*
 * One document kind of a field handler's setup with the archives that carry its fields.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    using System.Collections.Generic;

    public interface IModel
    {
        DmsModel DmsModel { get; }

        IReadOnlyCollection<IArchive> ArchiveList { get; }
    }
}
