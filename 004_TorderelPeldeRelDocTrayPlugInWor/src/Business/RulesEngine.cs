/*
 * Runs the filing rules on the index masks added as targets: each rule of the loaded rule set that
 * belongs to the trigger gets the mask to read and fill. The office rule set holds no rules of its
 * own here; switched off, the engine runs nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Service(typeof(IRulesEngine))]
    public class RulesEngine : IRulesEngine
    {
        private readonly List<IRuleDataProvider> _targets = new List<IRuleDataProvider>();
        private readonly Dictionary<RuleTrigger, List<System.Action<IRuleDataProvider>>> _rules = new Dictionary<RuleTrigger, List<System.Action<IRuleDataProvider>>>();

        public bool IsEnabled { get; set; } = true;

        public string RuleSet { get; private set; }

        public void InitRuleSetOffice()
        {
            RuleSet = "Office";
            _rules.Clear();
        }

        public void InitRuleSetAssosication()
        {
            RuleSet = "Association";
            _rules.Clear();
        }

        public void AddTarget(IRuleDataProvider target)
        {
            if (!_targets.Contains(target))
                _targets.Add(target);
        }

        public void RemoveTarget(IRuleDataProvider target)
        {
            _targets.Remove(target);
        }

        public void ExecuteRules(IRuleDataProvider target, RuleTrigger trigger)
        {
            List<System.Action<IRuleDataProvider>> rules;
            if (!IsEnabled || !_targets.Contains(target) || !_rules.TryGetValue(trigger, out rules))
                return;
            foreach (var rule in rules.ToList())
                rule(target);
        }
    }
}
