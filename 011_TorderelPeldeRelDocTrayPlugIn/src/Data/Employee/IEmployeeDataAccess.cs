#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using Torderel.Framework.PresentationModel;

#endregion

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Employee
{
    /// <summary>
    /// Provides methods for accessing employees.
    /// </summary>
    public interface IEmployeeDataAccess
    {
        /// <summary>
        ///  Reads all employees.
        /// </summary>
        /// <returns>
        /// The resulting list contains all employee data.
        /// </returns>
        BindingList<IBrowseEmployee> ReadAllEmployees();

        /// <summary>
        /// Browses for an employee id.
        /// </summary>
        /// <returns>The selected employee id.</returns>
        Guid Browse();

        /// <summary>
        ///  Browses for an employee id.
        /// </summary>
        /// <param name="workItem">The workitem.</param>
        /// <param name="currentSelection">The current selection.</param>
        /// <returns>selected employee numbers.</returns>
        IList<uint> BrowseMultiple(UIWorkItem workItem, IList<uint> currentSelection);

        /// <summary>
        /// Finds the employee.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>The employee.</returns>
        IBrowseEmployee FindEmployee(uint number);

        /// <summary>
        /// Finds the employee.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>The employee.</returns>
        IBrowseEmployee FindEmployee(Guid id);

        /// <summary>
        /// Finds the employee.
        /// </summary>
        /// <param name="name">Pattern to be serached for, '%' and '_' are wildcards.</param>
        /// <returns>List of employees.</returns>
        IList<IBrowseEmployee> FindEmployee(string name);

        /// <summary>
        /// Gets the responsibilities for a client.
        /// </summary>
        /// <param name="clientId">The guid of the client.</param>
        /// <returns>A dictionary&lt;int,IList&lt;string&gt;&gt; where the key is the roleId and the values are shortnames</returns>
        IDictionary<int, IList<string>> GetResponsibilitiesForClient(Guid clientId);
    }
}
