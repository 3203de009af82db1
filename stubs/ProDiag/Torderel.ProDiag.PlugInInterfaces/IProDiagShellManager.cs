// Stand-in for the ProDiag diagnostics shell: what the shell offers its plug-ins: the message
// list (entries added with their arguments and source, removed by key) and whether the person
// has switched the shell to advanced (expert) mode.
namespace Torderel.ProDiag.PlugInInterfaces
{
    public interface IProDiagShellManager
    {
        void AddListMessageEntry(string messageKey, object[] arguments, string source);
        void RemoveMessageEntry(string messageKey);
        bool IsAdvancedMode { get; }
    }
}
