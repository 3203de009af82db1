/*
 * Normalises a field value according to the mask field it belongs to, by passing it through
 * InputFormatter with the specifier that matches the field name.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Presentation.Services
{
  using Torderel.PeldeRel.Shared.Interfaces;
  using Torderel.PeldeRel.Shared.Saperion.Presentation.UtilityHelper;

  /// <summary>The DMS input formatter service.</summary>
  [DmsService(typeof(IDmsInputFormatterService))]
  public class DmsInputFormatterService : IDmsInputFormatterService
  {
    /// <summary>Formats the value by field name.</summary>
    /// <param name="fieldName">Name of the field.</param>
    /// <param name="fieldValue">The field value.</param>
    public string FormatValueByField(string fieldName, string fieldValue)
    {
      string resultString = fieldValue;

      // A missing name or value is returned unchanged, and names other than the three below, which
      // are matched case-sensitively, are left unformatted.
      if (!string.IsNullOrEmpty(fieldName) && !string.IsNullOrEmpty(fieldValue))
      {
        switch (fieldName)
        {
          case "AUFTRAG_AJ_NR":
            // The new InputFormatter acts as both the provider and the formatter, so the identity
            // check in its Format passes and the ORDERNUMBER specifier selects the order-number
            // rule.
            resultString = string.Format(new InputFormatter(), "{0:ORDERNUMBER}", fieldValue);
            break;
          case "RA_AKTEN_NR":
            resultString = string.Format(new InputFormatter(), "{0:LAWFILENUMBER}", fieldValue);
            break;
          case "RA_REGISTER_NR":
            resultString = string.Format(new InputFormatter(), "{0:LAWFILEREGISTERNUMBER}", fieldValue);
            break;
        }
      }

      return resultString;
    }
  }
}
