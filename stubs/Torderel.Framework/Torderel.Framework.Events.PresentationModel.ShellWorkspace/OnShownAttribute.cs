// Stand-in for Torderel.Framework (shell workspace events): the shown notification of a smart part.
using System;
using System.Reflection;
using Torderel.Framework.PresentationModel.Workspaces;

namespace Torderel.Framework.Events.PresentationModel.ShellWorkspace
{
    /// <summary>
    /// Marks a method (object sender, WorkspaceEventArgs e) of a smart part that runs once a
    /// workspace shows it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class OnShownAttribute : Attribute
    {
        /// <summary>
        /// Calls the [OnShown] methods of a shown smart part.
        /// </summary>
        public static void Raise(object workspace, object smartPart)
        {
            if (smartPart == null)
                return;
            foreach (var method in smartPart.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (method.IsDefined(typeof(OnShownAttribute), true))
                    method.Invoke(smartPart, new[] { workspace, new WorkspaceEventArgs(smartPart) });
        }
    }
}
