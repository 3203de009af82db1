/*
 * Mutable assignment record filled from service orders, with two derived display strings built
 * from its number, year of assignment, name and assessment year.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment
{
  internal class ComfortAssignment : IComfortAssignment
  {
    public int Dummy { get; set; }

    public int? Number { get; set; }

    public string Name { get; set; }

    public ulong ClientNumber { get; set; }

    public short? YearOfAssessment { get; set; }

    public short? YearOfAssignment { get; set; }

    public string AssignmentType { get; set; }

    public string OrderType { get; set; }

    public int ResponsibleEmployee1Number { get; set; }

    public string ResponsibleEmployee1Name { get; set; }

    public int ResponsibleEmployee2Number { get; set; }

    public string ResponsibleEmployee2Name { get; set; }

    public int PartnerNumber { get; set; }

    public string PartnerName { get; set; }

    public int MandateResponsibleNumber { get; set; }

    public string MandateResponsibleName { get; set; }

    /// <summary>
    /// Empty when there is no number. Otherwise gives the year of assignment (0 if missing), " - ",
    /// and the number left-padded with zeros to six digits: year 7 with number 42 gives "7 -
    /// 000042".
    /// </summary>
    public string YearOfAssignmentAndNumber
    {
      get
      {
        if (!this.Number.HasValue)
          return string.Empty;
        return string.Format("{0} - {1}", (object) this.YearOfAssignment.GetValueOrDefault(), (object) this.Number.Value.ToString().PadLeft(6, '0'));
      }
    }

    /// <summary>
    /// Appends a space, the name, and " / " plus the assessment year if one is set. With name "X"
    /// and assessment year 8, the example above gives "7 - 000042 X / 8". The final Trim drops the
    /// trailing space when the name is empty and there is no assessment year.
    /// </summary>
    public string DisplayName
    {
      get
      {
        if (string.IsNullOrEmpty(this.YearOfAssignmentAndNumber) || this.YearOfAssignmentAndNumber.Trim().Length == 0)
          return string.Empty;
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(this.YearOfAssignmentAndNumber);
        if (stringBuilder.Length > 0)
          stringBuilder.Append(" ");
        stringBuilder.Append(this.Name);
        if (this.YearOfAssessment.HasValue)
        {
          stringBuilder.Append(" / ");
          stringBuilder.Append(this.YearOfAssessment.GetValueOrDefault());
        }
        return stringBuilder.ToString().Trim();
      }
    }
  }
}
