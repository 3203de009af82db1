/*
 * One archive of a model in a field handler's setup, with the fields it offers.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    using System.Collections.Generic;

    public interface IArchive
    {
        string ArchiveName { get; }

        IReadOnlyCollection<IField> FieldList { get; }
    }
}
