/*
 * Holds shared string keys and integer ids for the extension, visible only inside this assembly.
 */
namespace Torderel.PeldeRel.AppComponents.Office.Extension
{
    internal static class GlobalConstants
    {
        internal const string GoalInfoMetaKey = "BSO";
        internal const int SignalSavedMassLetterId = 106;
        internal const int MassletterProcess = 101;
        internal const string KanCountTextPart = "KANCountTextPart";
        /// <summary>
        /// nameof makes each value equal its identifier text.
        /// </summary>
        internal const string WorkflowCancel = nameof(WorkflowCancel);
        internal const string StoreToDms = nameof(StoreToDms);
    }
}
