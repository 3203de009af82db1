/*
 * Gives the server's drive collection a typed face: adding a drive from scsiId and parm strings,
 * fetching a drive by index and enumerating drives as drive wrappers.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    internal class DrivesCollection : SaperionServerCollection, IDrivesCollection
    {
        public DrivesCollection(object o, CreateItemDelegate createItemDelegate)
            : base(o, createItemDelegate)
        {
        }
        public IDrive Add(string scsiId, string parm)
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.Add, string.Format("Drives.Add('{0}','{1}')", scsiId, parm)))
            {
                // The as cast turns a result of the wrong type into null rather than an exception,
                // so that case and a null item are both traced as fail.
                IDrive result = CreateItem(Invoke("Add", scsiId, parm)) as IDrive;
                rs.SetScopeReturnValue((result == null) ? "fail" : "success");
                return result;
            }
        }


        /// <summary>
        /// A foreach over a variable typed as this class binds to this method and gets the drive
        /// enumerator; through a base-class reference the untyped base version runs.
        /// </summary>
        public new DrivesEnumerator GetEnumerator()
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.GetEnumerator))
                return new DrivesEnumerator(this);
        }

        public new IDrive Item(int index)
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.Item, string.Format("Drives.Item({0})", index)))
            {
                // Goes through base.Item, which opens its own scope, so one call writes a nested
                // pair of trace entries.
                IDrive result = base.Item(index) as IDrive;
                rs.SetScopeReturnValue((result == null) ? "fail" : "success");
                return result;
            }
        }

    }
}
