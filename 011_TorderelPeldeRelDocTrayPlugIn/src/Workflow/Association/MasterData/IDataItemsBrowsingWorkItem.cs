/*
 * The work item that lets a person browse master data items and pick one.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData
{
    using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
    using System.Collections.Generic;
    using System;
    using System.Windows.Forms;

    public interface IDataItemsBrowsingWorkItem
    {
        IIdentifier SelectedItem { get; set; }

        /// <summary>
        /// Persons, courses of lectures and occasions each have a getter and a setter, while
        /// reference numbers can only be read.
        /// </summary>
        IList<IPerson> GetPersonDataItems();

        IList<ILehrgang> GetCourseOfLectureDataItems();

        IList<IEreignis> GetOccassionDataItems();

        IList<IAktenzeichen> GetReferenceNumberDataItems();

        void SetPersonDataItems(IList<IPerson> value);

        void SetCourseOfLectureDataItems(IList<ILehrgang> value);

        void SetOccassionDataItems(IList<IEreignis> value);

        /// <summary>
        /// Returns a Windows Forms DialogResult, which callers can compare with values such as
        /// DialogResult.OK.
        /// </summary>
        DialogResult RunDialog();

        void ExecuteOk();

        void ExecuteCancel();
    }
}
