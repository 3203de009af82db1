// Stand-in for the Goal framework: how an open document is closed.
namespace TORDEREL.Framework.Interop.Office.Goal.Common
{
    public enum CloseOptions
    {
        DiscardChanges = 0,
        SaveChanges = 1
    }
}
