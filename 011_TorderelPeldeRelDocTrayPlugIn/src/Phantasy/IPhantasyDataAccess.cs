/*
 * Reads law files as list entries or in full, with their comfort assignments, and maps a clerk
 * number to an employee number.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Phantasy
{
    public interface IPhantasyDataAccess
    {
        IList<IBrowseLawfile> ReadAllLawfiles(bool withEmptyEntry, LawfileState state);

        IBrowseLawfile ReadSingleLawfile(string identifier);

        Guid Browse(Torderel.Framework.PresentationModel.UIWorkItem uiWorkItem);

        /// <summary>
        /// Takes a Guid, while ILawFile.Id and ReadSingleLawfile use strings.
        /// </summary>
        ILawFile ReadLawFile(Guid lawFileIdentifier);
        IList<Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment.IComfortAssignment> GetComfortAssignmentsForLawfile(Guid lawFileIdentifier);
        string GetEmployeeNumberForClerk(int? clerkNumber);
    }

    /// <summary>
    /// The implicit values are Inactive 0, Active 1 and Both 2.
    /// </summary>
    public enum LawfileState { Inactive = 0, Active, Both, OnlyExists = Both }
}
