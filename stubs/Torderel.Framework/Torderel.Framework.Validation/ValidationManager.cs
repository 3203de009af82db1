// Stand-in for Torderel.Framework (validation): runs the rules registered for a rule set, in every
// rule-set group, and the active validator extenders handed in, and gathers their findings.
using System.Linq;
using Torderel.Framework.Extenders;

namespace Torderel.Framework.Validation
{
    public class ValidationManager : IValidationManager
    {
        private readonly ValidationInformationCollection _validationInformation = new ValidationInformationCollection();

        public ValidationInformationCollection ValidationInformation
        {
            get { return _validationInformation; }
        }

        public IValidationResultCollection CreateNewValidationResultCollection()
        {
            return new ValidationResultCollection();
        }

        public IValidationResult CreateNewValidationResult(string messageId)
        {
            return new ValidationResult { MessageId = messageId };
        }

        public IValidationResultCollection Validate(object target, ValidationParameters parameters)
        {
            var results = CreateNewValidationResultCollection();
            foreach (var group in _validationInformation.Values)
            {
                IValidationRule rule;
                if (group.Rulesets.TryGetValue(parameters.Ruleset, out rule))
                    results.AddRange(rule.Validate(target) ?? Enumerable.Empty<IValidationResult>());
            }
            foreach (var extender in parameters.Extenders.OfType<IValidationExtender>().Where(e => e.IsActive && e.CanExtend(target, parameters.ExtenderContext)))
                results.AddRange(extender.Validate(target, parameters.Ruleset) ?? Enumerable.Empty<IValidationResult>());
            return results;
        }
    }
}
