// Stand-in for Torderel.Framework (validation): runs rule sets and validator extenders on an object.
namespace Torderel.Framework.Validation
{
    public interface IValidationManager
    {
        ValidationInformationCollection ValidationInformation { get; }

        IValidationResultCollection CreateNewValidationResultCollection();

        IValidationResult CreateNewValidationResult(string messageId);

        IValidationResultCollection Validate(object target, ValidationParameters parameters);
    }
}
