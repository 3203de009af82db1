// Stand-in for the Goal framework: why an extension is connected.
namespace TORDEREL.Framework.Interop.Office.Goal.ComponentInterface
{
    public enum ExtensionExecuteMode
    {
        Startup = 0
    }
}
