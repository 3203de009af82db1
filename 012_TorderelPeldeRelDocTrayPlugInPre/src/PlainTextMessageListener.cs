/*
 * Implements a message listener that turns a message object into its formatted text and returns
 * that text instead of showing anything to the user. Both Show overloads end in the same
 * formatting, and the work item passed to the second is ignored. The GoToLink and HelpRequested
 * events are explicit no-ops, so handlers attached through the interface are neither stored nor
 * raised. The key only identifies the instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Torderel.Framework.EventModel;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Help;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    /// <summary>
    /// This class represents the PlainTextMessageListener.
    /// </summary>
    internal sealed class PlainTextMessageListener : IMessageListener
    {
        private readonly string _key;

        /// <summary>
        /// Constructs a new instance of the <see cref="PlainTextMessageListener"/> class.
        /// </summary>
        /// <param name="key">The service key to identify the instance in the WorkItems ServiceCollection</param>
        public PlainTextMessageListener(string key)
        {
            // The key is fixed at construction. DmsErrorProviderPresentation passes a new GUID
            // string.
            _key = key;
        }

        /// <summary>
        /// Returns the text of the <paramref name="message"/>, formatted with the given parameters.
        /// </summary>
        /// <param name="message">The messages to display</param>
        /// <param name="parameters">The message text parameters</param>
        /// <returns>The message retrieved from ResourceManager</returns>
        public object Show(IMessageObject message, params object[] parameters)
        {
            string resultMessage = null;
            // A null message yields null.
            if (message != null)
            {
                // Only a null parameters array returns the text unformatted. Calling Show with no
                // extra arguments passes an empty array, not null, so the text still goes through
                // string.Format and any braces in it are treated as placeholders. Example: text
                // "Field {0} missing" with parameter Name gives "Field Name missing", formatted
                // with the current culture.
                if (parameters == null)
                {
                    resultMessage = message.Text;
                }
                else
                {
                    resultMessage = string.Format(CultureInfo.CurrentCulture, message.Text, parameters);
                }
            }
            return resultMessage;
        }

        /// <summary>
        /// Shows the <paramref name="message"/> 
        /// </summary>
        /// <param name="workItem">The work item</param>
        /// <param name="message">The message to show</param>
        /// <param name="parameters">The message text parameters</param>
        /// <returns>The <see cref="IMessageObject"/></returns>
        public object Show(UIWorkItem workItem, IMessageObject message, params object[] parameters)
        {
            // Ignores the work item and returns the same result as the first overload.
            var retVal = Show(message, parameters);
            return retVal;
        }

        /// <summary>
        /// Gets the key
        /// </summary>
        /// <value>The key as as string instance</value>
        public string Key
        {
            get { return _key; }
        }

        /// <summary>
        /// Gets or sets the colection of <see cref="DisplayItem"/> elements
        /// </summary>
        /// <value>The <see cref="DisplayItem"/> elements</value>
        public IList<DisplayItem> AdditionalDisplayItems
        {
            get;
            set;
        }

        event EventHandler<DataEventArgs<IMessageObject>> IMessageListener.GoToLink
        {
            add { }
            remove { }
        }
        
        /// <summary>
        /// Gets a value indicating whether the message listener supports asynchronous calling of Show()
        /// If true and sync-calling flag is not set in called method Show(), a WaitAsync() is raised
        /// implicitly, if messageListener throws an exception by async calling.
        /// </summary>
        public bool SupportsAsyncCalling
        {
            // Returns true. Show reads no instance state, so concurrent calls do not interfere.
            get { return true; }
        }

        public event EventHandler<LinkExecuteRequestEventArgs> LinkExecuteRequest;

        event EventHandler<DataEventArgs<IMessageObject>> IMessageListener.HelpRequested
        {
            add { }
            remove { }
        }
    }
}
