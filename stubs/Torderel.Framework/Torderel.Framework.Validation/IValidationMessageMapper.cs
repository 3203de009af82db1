// Stand-in for Torderel.Framework (validation): turns a validation finding into its message.
using Torderel.Framework.Messages;

namespace Torderel.Framework.Validation
{
    public interface IValidationMessageMapper
    {
        IMessageObject ConvertToMessageObject(IValidationResult validationResult);
    }
}
