// Stand-in for Torderel.Framework (validation): the rule sets of one validation rule-set group, by name.
using System.Collections.Generic;

namespace Torderel.Framework.Validation
{
    public class ValidationInformation
    {
        public ValidationInformation()
        {
            Rulesets = new Dictionary<string, IValidationRule>();
        }

        public IDictionary<string, IValidationRule> Rulesets { get; private set; }
    }
}
