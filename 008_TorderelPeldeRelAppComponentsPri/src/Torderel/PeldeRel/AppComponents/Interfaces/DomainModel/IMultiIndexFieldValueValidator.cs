/*
 * Checks a value typed into a multi-index field.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public interface IMultiIndexFieldValueValidator
    {
        bool ValidateValueForField(MultiIndexField field, string fieldValue);
    }
}
