// Stand-in for Torderel.Framework (validation): what to validate: the rule set, and the validator extenders to run.
using System.Collections.ObjectModel;
using Torderel.Framework.Extenders;

namespace Torderel.Framework.Validation
{
    public class ValidationParameters
    {
        public ValidationParameters(string ruleset)
            : this(ruleset, new Collection<IExtender>(), null)
        {
        }

        public ValidationParameters(string ruleset, Collection<IExtender> extenders, IExtenderContext extenderContext)
        {
            Ruleset = ruleset;
            Extenders = extenders ?? new Collection<IExtender>();
            ExtenderContext = extenderContext;
        }

        public string Ruleset { get; private set; }

        public Collection<IExtender> Extenders { get; private set; }

        public IExtenderContext ExtenderContext { get; private set; }
    }
}
