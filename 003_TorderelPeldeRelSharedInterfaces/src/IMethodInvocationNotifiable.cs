namespace Torderel.PeldeRel.Shared.Interfaces
{
    using System.Reflection;

    /// <summary>
    /// Provides the functionality of notifying of all invoked methods of a real time tracable object.
    /// </summary>
    public interface IMethodInvocationNotifiable
    {
        /// <summary>
        /// Called by the proxy object built during runtime ("DynamicProxy") if the real time tracing is enabled.
        /// </summary>
        /// <param name="method">The method that was invoked on the proxied object.</param>
        /// <param name="parameters">The method's parameters</param>
        void NotifyMethodInvocation(MethodInfo method, params object[] parameters);
    }
}
