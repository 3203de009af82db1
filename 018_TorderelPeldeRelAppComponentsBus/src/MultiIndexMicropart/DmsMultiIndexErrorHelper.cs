/*
 * Turns an exception of the re-indexing into the error text and hint of the result list: the text
 * of a DMS message the exception carries, else the exception's message; the hint names the kind
 * of error.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart
{
    using System;
    using Torderel.Framework.WorkItemModel;
    using Torderel.PeldeRel.Shared.Interfaces;

    public sealed class DmsMultiIndexErrorHelper
    {
        private readonly WorkItem _workItem;

        public DmsMultiIndexErrorHelper(WorkItem workItem)
        {
            _workItem = workItem;
        }

        public void GetErrorInformationFromException(Exception exception, out string description, out string hint)
        {
            var messageObject = (exception as DmsDataProviderException)?.GetContainedMessageObject(_workItem, false);
            description = messageObject != null ? messageObject.TextWithReplacedParameters : exception.Message;
            hint = exception.GetType().Name;
        }
    }
}
