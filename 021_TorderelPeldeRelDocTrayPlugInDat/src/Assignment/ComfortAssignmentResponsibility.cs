/*
 * Pairs a responsibility code and label with one employee's number and name. Its setters are
 * internal, so only this assembly fills it.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment
{
  internal sealed class ComfortAssignmentResponsibility : IResponsibility
  {
    public string Name { get; internal set; }

    public string Type { get; internal set; }

    public int EmployeeNumber { get; internal set; }

    public string EmployeeName { get; internal set; }
  }
}
