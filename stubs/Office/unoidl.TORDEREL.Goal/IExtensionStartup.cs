// Stand-in for the mass-letter Office framework's extension interface (UNO interop), as the Office
// add-in hands a loaded compatibility extension to the cross-domain caller: the type only.
namespace unoidl.TORDEREL.Goal
{
    public interface IExtensionStartup
    {
    }
}
