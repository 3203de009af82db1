// Stand-in for the Goal framework: an Office extension, connected by the host at start.
namespace TORDEREL.Framework.Interop.Office.Goal.ComponentInterface
{
    public interface IExtension
    {
        void Connect(object officeContext, ExtensionExecuteMode reason);
        void Disconnect();
    }
}
