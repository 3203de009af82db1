/*
 * Runs the filing rules on an index mask: the masks it serves are added as targets, and it can be
 * switched off while a mask restores stored data.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IRulesEngine
    {
        bool IsEnabled { get; set; }

        void InitRuleSetOffice();

        void InitRuleSetAssosication();

        void AddTarget(IRuleDataProvider target);

        void RemoveTarget(IRuleDataProvider target);

        void ExecuteRules(IRuleDataProvider target, RuleTrigger trigger);
    }
}
