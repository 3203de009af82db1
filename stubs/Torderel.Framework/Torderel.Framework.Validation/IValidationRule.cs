// Stand-in for Torderel.Framework (validation): one rule of a rule set: checks an object and reports findings.
using System.Collections.Generic;

namespace Torderel.Framework.Validation
{
    public interface IValidationRule
    {
        IEnumerable<IValidationResult> Validate(object target);
    }
}
