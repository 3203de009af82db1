// Stand-in for Torderel.Framework (validation): an extender that validates the object it extends.
using System.Collections.Generic;
using Torderel.Framework.Extenders;

namespace Torderel.Framework.Validation
{
    public interface IValidationExtender : IExtender
    {
        IEnumerable<IValidationResult> Validate(object target, string ruleset);
    }
}
