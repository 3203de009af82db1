/*
 * Puts the employees responsible for a client at the top of an employee list, keeping the order
 * of the others; each employee's responsibilities for that client become its Responsibility text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Service(typeof(IEmployeeManager))]
    public class EmployeeManager : IEmployeeManager
    {
        private readonly IEmployeeDataAccess _employeeDataAccess;

        public EmployeeManager([ServiceDependency] IEmployeeDataAccess employeeDataAccess)
        {
            _employeeDataAccess = employeeDataAccess;
        }

        public void SortResponsibleEmployeesToTop(Guid clientId, BindingList<IBrowseEmployee> employees)
        {
            if (employees == null)
                return;
            // A null result from the data access counts as no responsibilities, so the list keeps
            // its order and every Responsibility text is cleared.
            var responsibilities = _employeeDataAccess.GetResponsibilitiesForClient(clientId) ?? new Dictionary<int, IList<string>>();
            // Responsible employees move to the front, and each group keeps its former order
            // through the original index. Example: [A, B(resp), C, D(resp)] becomes [B, D, A, C].
            var sorted = employees
                .Select((employee, index) => new { employee, index, responsible = employee.Number.HasValue && responsibilities.ContainsKey((int)employee.Number.Value) })
                .OrderBy(e => e.responsible ? 0 : 1).ThenBy(e => e.index)
                .Select(e => e.employee).ToList();
            // List change events are off while the list is rebuilt and are then restored to their
            // former state; the single ResetBindings refreshes bound views once instead of once
            // per item.
            var raise = employees.RaiseListChangedEvents;
            employees.RaiseListChangedEvents = false;
            employees.Clear();
            foreach (var employee in sorted)
            {
                IList<string> texts;
                // Texts are joined with ", ", e.g. ["Tax", "Payroll"] gives "Tax, Payroll". An
                // employee without an entry gets null, which overwrites any earlier text.
                employee.Responsibility = employee.Number.HasValue && responsibilities.TryGetValue((int)employee.Number.Value, out texts) ? string.Join(", ", texts) : null;
                // SortPosition is the employee's new 0-based index, taken from Count before the
                // Add.
                employee.SortPosition = employees.Count;
                employees.Add(employee);
            }
            employees.RaiseListChangedEvents = raise;
            employees.ResetBindings();
        }
    }
}
