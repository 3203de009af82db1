// Stand-in for Torderel.Framework (action model): the actions a work item offers, by key.

namespace Torderel.Framework.ActionModel
{
    public interface IActionSourceHost
    {
        bool IsActive { get; set; }

        IActionSource GetActionSource(string actionKey);
    }
}
