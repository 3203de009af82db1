// Stand-in for the Goal framework: the places in the Office UI that extensions can extend.
namespace TORDEREL.Framework.Interop.Office.Goal.Extension
{
    public enum ExtensionContext
    {
        MassLetterAdminUserInterface = 1
    }
}
