// Stand-in for Torderel.Framework (validation): the validation message mapper service.
using Torderel.Framework.Messages;
using Torderel.Framework.ServiceModel;

namespace Torderel.Framework.Validation
{
    /// <summary>
    /// The message of a finding is the registered message of its message id.
    /// </summary>
    public class ValidationMessageMapper : IValidationMessageMapper
    {
        private readonly IMessageManager _messageManager;

        public ValidationMessageMapper([ServiceDependency] IMessageManager messageManager)
        {
            _messageManager = messageManager;
        }

        public IMessageObject ConvertToMessageObject(IValidationResult validationResult)
        {
            return validationResult == null ? null : _messageManager.GetMessageObject(validationResult.MessageId, MessageNotFoundBehaviour.ReturnNull);
        }
    }
}
