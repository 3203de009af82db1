// Stand-in for Torderel.Framework (validation): the findings of a validation.
using System.Collections.Generic;

namespace Torderel.Framework.Validation
{
    public interface IValidationResultCollection : IList<IValidationResult>
    {
        void AddRange(IEnumerable<IValidationResult> validationResults);
    }
}
