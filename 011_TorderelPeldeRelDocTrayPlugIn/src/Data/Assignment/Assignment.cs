using System;
using System.Collections.Generic;
using System.ComponentModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment
{
    /// <summary>
    /// Defines the assignment sort order.
    /// </summary>
    public static class AssignmentSortOrder
    {
        /// <summary>
        /// the sort constant.
        /// </summary>
        public const int Dummy = 0;

        /// <summary>
        /// Sort order value of file assignments.
        /// </summary>
        public const int Pea = 1;

        /// <summary>
        /// Default sort value.
        /// </summary>
        public const int Default = 2;
    }

    /// <summary>
    /// Represents a interface for assignment data access
    /// </summary>
    public interface IAssignmentDataAccess
    {
        /// <summary>
        /// Gets all comfort assignment for a clients. Note that this method can not be used to access law files.
        /// </summary>
        /// <param name="clientNumber">The client number.</param>
        /// <param name="yearOfAssessment">The year of the assignment (optional parameter).</param>
        /// <returns>Returns a list of comfort assignemnt for the specified client.</returns>
        System.Collections.Generic.IList<IComfortAssignment> GetComfortAssignmentsForClient(string clientNumber, short? yearOfAssessment);

        /// <summary>
        /// Gets a comfort assignment for a clients. Note that this method can not be used to access law files.
        /// </summary>
        /// <param name="clientNumber">The client number.</param>
        /// <param name="yearOfAssessment">The year of the assignment (optional parameter).</param>
        /// <param name="comfortAssignmentNumber">The comfort assignment number.</param>
        /// <returns>Returns a comfort assignemnt for the specified client.</returns>
        IComfortAssignment GetComfortAssignmentForClient(string clientNumber, short? yearOfAssessment, string comfortAssignmentNumber);

        /// <summary>
        /// Gets the comfort assignment for a law file. Note that this method can only be used to access law files.
        /// </summary>
        /// <param name="xmlLawfileAssignment">The XmlLawfileAssignment object.</param>
        /// <returns>Returns a comfort assignemnt of the LawFile.</returns>
        ILawfileAssignment GetComfortAssignmentForLawFile(ILawfileAssignment xmlLawfileAssignment);

        /// <summary>
        /// Gets all company assignments.
        /// </summary>
        /// <param name="companyId">The company id.</param>
        /// <returns>Returns a list of all company assignments and some sub account assignments of the specified company.</returns>
        System.Collections.Generic.IList<IComfortAssignment> GetCompanyAssignments(string companyId);

        /// <summary>
        /// Gets the comfort responsibilities for a specified client and assignment.
        /// </summary>
        /// <param name="clientNumber">The client number.</param>
        /// <param name="comfortAssignmentNumber">The assignment number.</param>
        /// <returns>Returns a list of reponsibilities of the specified client and assignment.</returns>
        System.Collections.Generic.IList<IResponsibility> GetComfortResponsibilities(string clientNumber, string comfortAssignmentNumber);

        /// <summary>
        /// Gets the employee for a comfort responsibility.
        /// </summary>
        /// <param name="clientNumber">The client number.</param>
        /// <param name="comfortAssignmentNumber">The assignment number.</param>
        /// <param name="responsibility">The responsibility string.</param>
        /// <returns>Returns the name of the employee for the specified responsibility.</returns>
        string GetEmployeeForComfortResponsibility(string clientNumber, string comfortAssignmentNumber, string responsibility);
    }

    /// <summary>
    /// Defines an interface for a comfort assignment object.
    /// </summary>
    public interface IComfortAssignment
    {
        /// <summary>
        /// For sorting.
        /// </summary>
        [DmsListDropDownInfo(Sort = true, Visible = false, SortPosition = 1)]
        int Dummy { get; set; }

        /// <summary>
        /// Gets the assignment number.
        /// </summary>
        int? Number { get; }

        /// <summary>
        /// Gets the year of assignment and the assignment number.
        /// </summary>
        [DmsListDropDownInfo(Visible = true, Position = 1, WidthPercent = 28, Sort = true, Descending = true, SortPosition = 2)]
        string YearOfAssignmentAndNumber { get; }

        /// <summary>
        /// Gets the name of the assignment.
        /// </summary>
        [DmsListDropDownInfo(Visible = true, WidthPercent = 55, Sort = true, SearchStrategy = DmsDropDownSearchStrategy.Contains, SortPosition = 3)]
        string Name { get; }

        /// <summary>
        /// Gets the client number.
        /// </summary>
        ulong ClientNumber { get; }

        /// <summary>
        /// Gets the year of assessment.
        /// </summary>
        [DmsListDropDownInfo(Visible = true, WidthPercent = 13, Sort = true, SearchStrategy = DmsDropDownSearchStrategy.Contains, SortPosition = 4)]
        short? YearOfAssessment { get; }

        /// <summary>
        /// Gets the year of assignment.
        /// </summary>
        short? YearOfAssignment { get; }

        /// <summary>
        /// Gets the first responsible employee number.
        /// </summary>
        int ResponsibleEmployee1Number { get; }

        /// <summary>
        /// Gets the first responsible employee name.
        /// </summary>
        string ResponsibleEmployee1Name { get; }

        /// <summary>
        /// Gets the second responsible employee number.
        /// </summary>
        int ResponsibleEmployee2Number { get; }

        /// <summary>
        /// Gets the second responsible employee name.
        /// </summary>
        string ResponsibleEmployee2Name { get; }

        /// <summary>
        /// Gets the parntner number.
        /// </summary>
        int PartnerNumber { get; }

        /// <summary>
        /// Gets the partner name.
        /// </summary>
        string PartnerName { get; }

        /// <summary>
        /// Gets the mandate responsible number.
        /// </summary>
        int MandateResponsibleNumber { get; }

        /// <summary>
        /// Gets the mandate responsible name.
        /// </summary>
        string MandateResponsibleName { get; }

        /// <summary>
        /// Gets the asignment type.
        /// </summary>
        string AssignmentType { get; set; }

        /// <summary>
        /// Gets the order type.
        /// </summary>
        string OrderType { get; set; }

        /// <summary>
        /// Gets the display name for datastore
        /// </summary>
        string DisplayName { get; }
    }

    /// <summary>
    /// Defines an interface for a law file assignment object.
    /// </summary>
    public interface ILawfileAssignment : IComfortAssignment
    {
        /// <summary>
        /// Gets the law file number.
        /// </summary>
        string LawfileNumber { get; }

        /// <summary>
        /// Gets the law file location.
        /// </summary>
        int LawfileLocation { get; }

        /// <summary>
        /// Gets a value indicating whether this is the current law file.
        /// </summary>
        bool IsCurrent { get; }
    }

    /// <summary>
    /// Defines an interface for a responsibility.
    /// </summary>
    public interface IResponsibility
    {
        /// <summary>
        /// Gets the name of the responsibility.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the responsibility type.
        /// </summary>
        string Type { get; }

        /// <summary>
        /// Gets the employee number.
        /// </summary>
        int EmployeeNumber { get; }

        /// <summary>
        /// Gets the employee name.
        /// </summary>
        string EmployeeName { get; }
    }
}
