// Stand-in for Torderel.Framework (validation): a validation finding.
using System.Collections.Generic;

namespace Torderel.Framework.Validation
{
    /// <summary>
    /// One finding of a validation: the message id, the object and property it concerns, extra
    /// values for the message and nested findings.
    /// </summary>
    public class ValidationResult : IValidationResult
    {
        public ValidationResult()
        {
        }

        public ValidationResult(string messageId, object parentItem, string validationItemName)
        {
            MessageId = messageId;
            ParentItem = parentItem;
            ValidationItemName = validationItemName;
        }

        public string MessageId { get; set; }
        public object ValidationItem { get; set; }
        public string ValidationItemName { get; set; }
        public string ValidationItemDisplayName { get; set; }
        public object ParentItem { get; set; }
        public IDictionary<string, object> AdditionalValues { get; } = new Dictionary<string, object>();
        public IValidationResultCollection SubResults { get; } = new ValidationResultCollection();
    }
}
