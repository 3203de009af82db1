// Stand-in for Torderel.Framework (validation): one finding of a validation, with its message id,
// the item it concerns and nested findings.
using System.Collections.Generic;

namespace Torderel.Framework.Validation
{
    public interface IValidationResult
    {
        string MessageId { get; set; }

        object ValidationItem { get; set; }

        string ValidationItemName { get; set; }

        string ValidationItemDisplayName { get; set; }

        object ParentItem { get; set; }

        IDictionary<string, object> AdditionalValues { get; }

        IValidationResultCollection SubResults { get; }
    }
}
