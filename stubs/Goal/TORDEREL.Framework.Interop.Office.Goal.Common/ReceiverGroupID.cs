// Stand-in for the Goal framework: the receiver groups of a letter; Any lets the letter's metadata
// decide.
namespace TORDEREL.Framework.Interop.Office.Goal.Common
{
    public enum ReceiverGroupID
    {
        Any = 0,
        Mandant = 1
    }
}
