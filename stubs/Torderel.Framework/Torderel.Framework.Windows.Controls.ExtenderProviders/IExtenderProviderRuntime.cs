// Stand-in for Torderel.Framework (WinForms controls): marks an extender provider that is filled
// at run time from its owner work item.
namespace Torderel.Framework.Windows.Controls.ExtenderProviders
{
    public interface IExtenderProviderRuntime
    {
    }
}
