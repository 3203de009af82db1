// Stand-in for the Goal framework: the application's extensions, loaded by name.
namespace TORDEREL.Framework.Interop.Office.Goal.ComponentInterface
{
    public interface IExtensions
    {
        /// <summary>The extension of that name, or null when it is not installed.</summary>
        IExtensionInternal Load(string name);
    }
}
