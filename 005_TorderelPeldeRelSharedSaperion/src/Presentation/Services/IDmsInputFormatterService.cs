namespace Torderel.PeldeRel.Shared.Saperion.Presentation.Services
{
    /// <summary>
    /// This services provides access to formatting rules applied to input values of the Saperion mask.
    /// </summary>
    public interface IDmsInputFormatterService
    {
        /// <summary>
        /// Replaces the input values by field.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="fieldValue">The field value.</param>
        /// <returns>The formatted field value.</returns>
        string FormatValueByField(string fieldName, string fieldValue);
    }
}
