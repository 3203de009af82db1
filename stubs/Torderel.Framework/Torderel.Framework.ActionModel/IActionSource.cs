// Stand-in for Torderel.Framework (action model): an action that controls bind to.

namespace Torderel.Framework.ActionModel
{
    /// <summary>
    /// An action that controls bind to: a status binding copies one of the action's status values to
    /// a control property, a target binding runs the action on a control event.
    /// </summary>
    public interface IActionSource
    {
        void AddNewActionStatusBinding(object target, string targetProperty, string statusProperty);

        void AddNewActionTargetBinding(object target, string eventName);
    }
}
