// Stand-in for Torderel.Framework (messages): a receiver of shown messages.
using System;
using System.Collections.Generic;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;

namespace Torderel.Framework.Messages
{
    /// <summary>
    /// Shows messages in a place of its own (a list, a status line) instead of a message box.
    /// </summary>
    public interface IMessageListener
    {
        string Key { get; }

        IList<DisplayItem> AdditionalDisplayItems { get; }

        bool SupportsAsyncCalling { get; }

        object Show(IMessageObject message, params object[] parameters);

        object Show(UIWorkItem workItem, IMessageObject message, params object[] parameters);

        event EventHandler<DataEventArgs<IMessageObject>> GoToLink;

        event EventHandler<DataEventArgs<IMessageObject>> HelpRequested;

        event EventHandler<LinkExecuteRequestEventArgs> LinkExecuteRequest;
    }
}
