/*
 * Searches employees by a text filter, optionally narrowed to one client passed as an IClient
 * preFilter, and returns either the number of matches or browse rows for the dialog. The count
 * path and the list path use the same query over the IEmployee data model access. It is a
 * substring match on name and number, and also on the related client's number when no client is
 * given, limited to rows with SysIndexState below 65000. Read entities are mapped to
 * BrowseEmployee rows keyed by SysRowId, and ReadEmployeeByBrowseEmployee uses that key to fetch a
 * chosen employee again. The data model access service is resolved once per reader and cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DataBrowseDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Interfaces.Services.Extensions;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
    /// <summary>
    /// The DataBrowseEmployeeReader
    /// </summary>
    [Service(typeof(IDataBrowseEmployeeReader))]
    public class DataBrowseEmployeeReader : IDataBrowseEmployeeReader
    {
        /// <summary>
        /// Cache for the data model access service, filled on first use by the
        /// DmsDataModelAccessSerice property.
        /// </summary>
        private IDmsDataModelAccessService _dmsDataModelAccessService;

        /// <summary>
        /// Queries the BrowseEmployees by the filter
        /// </summary>
        /// <param name="filter">the filter</param>
        /// <returns>the IList<IBrowseEmployee> BrowseEmployees fitting the filter</returns>
        public IList<IBrowseEmployee> ReadBrowseEmployees(string filter)
        {
            // Same as passing a null preFilter: the search then spans all clients.
            return EmployeeDtoToBrowseEmployees(filter, null);
        }

        /// <summary>
        /// Queries the BrowseEmployees by the filter and the preFilter
        /// </summary>
        /// <param name="filter">the filter</param>
        /// <param name="preFilter">the preFilter</param>
        /// <returns>the IList<IBrowseEmployee> BrowseEmployees fitting the filter</returns>
        public IList<IBrowseEmployee> ReadBrowseEmployees(string filter, object preFilter)
        {
            return EmployeeDtoToBrowseEmployees(filter, preFilter);
        }

        /// <summary>
        /// Queries the EmployeeCount by filter and preFilter
        /// </summary>
        /// <param name="filter">the filter string</param>
        /// <param name="preFilter">the preFilter object</param>
        /// <returns>the count of referring employees</returns>
        public int GetEmployeeCount(string filter, object preFilter)
        {
            // Remains 0 when the typed access is unavailable or preFilter is neither null nor an
            // IClient.
            var count = 0;

            // Required before the string.Copy calls below, which throw on null. An empty filter
            // then matches every employee under the index-state limit.
            if (filter == null)
                filter = string.Empty;

            try
            {
                var employeeDataModelAccess = DmsDataModelAccessSerice.AsDataModelAccess<IEmployee>();

                if(employeeDataModelAccess != null)
                {
                    if(preFilter == null)
                    {
                        string localFilter = string.Copy(filter);
                        // Without a client, the client is reached through the emp.Client
                        // navigation and its number is searched as a substring. Example: filter
                        // "12" matches employee number "120", the name "Room 12", or any employee
                        // of client "3120".
                        count = employeeDataModelAccess.AsExtendedAccess().QueryOperator(emp => (emp.Name.Contains(localFilter) ||
                                                                              emp.Number.Contains(localFilter) ||
                                                                              emp.Client.Number.Contains(localFilter))
                                                                              && emp.SysIndexState < 65000).Count();
                    }

                    // This is an independent if: a null preFilter fails the type test, so only one
                    // branch runs.
                    if(preFilter is IClient)
                    {
                        var client = preFilter as IClient;
                        string clientNumber = string.Copy(client.Number);
                        string employeeFilter = string.Copy(filter);

                        // With a client, the client number must be equal, and only name and number
                        // are searched. Example: client "3120" with filter "12" counts only that
                        // client's employees whose name or number contains "12".
                        count = employeeDataModelAccess.AsExtendedAccess()
                                                       .QueryOperator(emp =>
                                                                      ((emp.Name.Contains(employeeFilter)) ||
                                                                       (emp.Number.Contains(employeeFilter))) &&
                                                                      (emp.Client.Number == clientNumber)
                                                                      && emp.SysIndexState < 65000).Count();
                    }
                }
            }
            catch (Exception ex)
            {
                // Recorded under the count opcode, then rethrown with a bare throw so the original
                // stack trace is kept.
                DmsRecorder.RecordError(DataBrowseModule.GetEmployeeCount, ex);
                throw;
            }

            return count;
        }

        /// <summary>
        /// Queries the IEmployee by the EMPLOYEEBROWSE
        /// </summary>                              
        /// <param name="browseEmployee">the employee browse</param>
        /// <returns>the IEmployee </returns>
        public IEmployee ReadEmployeeByBrowseEmployee(IBrowseEmployee browseEmployee)
        {
            var employeeDataModelAccess = DmsDataModelAccessSerice.AsDataModelAccess<IEmployee>();
            IEmployee employee = null;

            // Returns null for a null browse row or a missing typed access.
            if (browseEmployee != null && employeeDataModelAccess != null)
            {
                // Matches on SysRowId, the value TransformEmployee stored as Id. The as cast
                // yields null for a result that is not an IEmployee.
                employee = employeeDataModelAccess.ReadSingle(emp => emp.SysRowId == browseEmployee.Id) as IEmployee;
            }
            return employee;
        }

        /// <summary>
        /// Gets the EmptyList
        /// </summary>
        /// <returns>an empty list</returns>
        public IList<IBrowseEmployee> GetEmptyList()
        {
            // Holds one EmptyBrowseEmployee placeholder, so the returned list has Count 1.
            var result = new List<IBrowseEmployee> { new EmptyBrowseEmployee() };
            return result;
        }

        #region Dao stuff

        private IDmsDataModelAccessService DmsDataModelAccessSerice
        {
            get
            {
                // Resolved from DmsServiceProvider on first access and kept. A null result is
                // looked up again next time.
                return _dmsDataModelAccessService ??
                       (_dmsDataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>());
            }
        }

        #endregion Dao stuff

        #region Helpers

        /// <summary>
        /// Queries the Employees by the filter
        /// </summary>
        /// <param name="filter">the filter</param>
        /// <param name="preFilter">the preFilter</param>
        /// <returns>the IList<IEmployee> Employee fitting the filter</returns>
        private IList<IEmployee> ReadEmployeesByFilter(string filter, object preFilter)
        {
            // Stays empty when the access is missing or the preFilter type matches neither branch.
            IList<IEmployee> employees = new List<IEmployee>();
            try
            {
                var employeeDataModelAccess = DmsDataModelAccessSerice.AsDataModelAccess<IEmployee>();
                if (employeeDataModelAccess != null)
                {
                    // Requires a non-null filter, which EmployeeDtoToBrowseEmployees guarantees.
                    // The query matches the one in GetEmployeeCount.
                    if(preFilter == null)
                    {
                        string localFilter = string.Copy(filter);
                        employees = employeeDataModelAccess.Read(emp => (emp.Name.Contains(localFilter) ||
                                                                              emp.Number.Contains(localFilter) || 
                                                                              emp.Client.Number.Contains(localFilter))
                                                                              && emp.SysIndexState < 65000).ToList();
                    }

                    if(preFilter is IClient)
                    {
                        var client = preFilter as IClient;
                        string clientNumber = string.Copy(client.Number);
                        string employeeFilter = string.Copy(filter);

                        // ToList forces the read inside the try, so read failures are recorded
                        // under this helper's opcode.
                        employees = employeeDataModelAccess.Read(emp =>
                                                                 ((emp.Name.Contains(employeeFilter)) ||
                                                                  (emp.Number.Contains(employeeFilter)))
                                                                 && (emp.Client.Number == clientNumber)
                                                                 && emp.SysIndexState < 65000).ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(DataBrowseModule.ReadEmployeesByFilter, ex);
                throw;
            }

            return employees;
        }

        /// <summary>
        /// Transforms a list of IEmployee objects into a list of BrowseEmployees
        /// </summary>
        /// <param name="filter">the filter</param>
        /// <param name="preFilter">the preFilter</param>
        /// <returns>the IBrowseEmployee list</returns>
        private IList<IBrowseEmployee> EmployeeDtoToBrowseEmployees(string filter, object preFilter)
        {
            // Null becomes empty, so the read lists every employee under the index-state limit, or
            // every employee of the given client.
            if (filter == null)
                filter = string.Empty;

            var employees = ReadEmployeesByFilter(filter, preFilter);
            IList<IBrowseEmployee> browseEmployees = new List<IBrowseEmployee>();

            foreach (var employee in employees)
            {
                // Mapping happens outside the try, so its exceptions propagate without being
                // recorded here.
                var emp = TransformEmployee(employee);
                if (emp != null)
                {
                    browseEmployees.Add(emp);
                }
            }

            return browseEmployees;
        }

        /// <summary>
        /// Transforms an IEmployee to a BrowseEmployee
        /// </summary>
        /// <param name="employee">the IEmployee</param>
        /// <returns>the transformed IBrowseEmployee</returns>
        private IBrowseEmployee TransformEmployee(IEmployee employee)
        {
            // Reads employee.Client.Number, so each read employee needs a related client. A null
            // or non-numeric number such as "K7" is shown empty.
            var result = new BrowseEmployee
            {
                Id = employee.SysRowId,
                Name = employee.Name,
                Number = employee.Number,
                ClientNumber = DataBrowseClientNumber.Parse(employee.Client.Number)
            };
            return result;
        }
        #endregion Helpers
    }
}
