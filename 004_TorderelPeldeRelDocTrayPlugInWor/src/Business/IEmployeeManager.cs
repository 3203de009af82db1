/*
 * Orders a client's responsible employees first in an employee list.
 */
using System;
using System.ComponentModel;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IEmployeeManager
    {
        void SortResponsibleEmployeesToTop(Guid clientId, BindingList<IBrowseEmployee> employees);
    }
}
