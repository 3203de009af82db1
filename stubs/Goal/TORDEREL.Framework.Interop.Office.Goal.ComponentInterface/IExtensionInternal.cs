// Stand-in for the Goal framework: an extension that other extensions call by dispatch id.
namespace TORDEREL.Framework.Interop.Office.Goal.ComponentInterface
{
    public interface IExtensionInternal
    {
        int Execute(int dispId, object additionalInfo);
    }
}
