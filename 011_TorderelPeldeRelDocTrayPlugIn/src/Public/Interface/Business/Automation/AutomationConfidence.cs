/*
 * Ascending confidence levels; None is fixed at zero, so it is the default.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business.Automation
{
    public enum AutomationConfidence
    {
        None=0,
        Low,
        Medium,
        High
    }
}
