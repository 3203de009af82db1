/*
 * A field handler of a partner's multi-index setup: the type catalog key of the handler and the
 * models (document kinds) whose fields it handles.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    using System.Collections.Generic;

    public interface IFieldHandler
    {
        string TypeKeyRef { get; }

        IReadOnlyCollection<IModel> ModelList { get; }
    }
}
