// Stand-in for Torderel.Framework (validation): the rule-set groups by name; a group asked for is
// created on first use with the rule sets the validation configurations hold for it, so rules can be
// added to it.
using System.Collections.Generic;

namespace Torderel.Framework.Validation
{
    public class ValidationInformationCollection : Dictionary<string, ValidationInformation>
    {
        public new ValidationInformation this[string name]
        {
            get
            {
                ValidationInformation group;
                if (!TryGetValue(name ?? string.Empty, out group))
                {
                    base[name ?? string.Empty] = group = new ValidationInformation();
                    RequiredValueRule.AddConfiguredRules(name, group);
                }
                return group;
            }
            set { base[name ?? string.Empty] = value; }
        }
    }
}
