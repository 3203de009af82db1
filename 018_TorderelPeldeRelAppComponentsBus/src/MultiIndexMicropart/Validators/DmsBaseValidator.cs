/*
 * Base for the multi-index validators: keeps the WorkItem given at construction and resolves the
 * IMessageManager from its services on first use, caching it for every later message.
 */
using Torderel.Framework.Messages;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.Validators
{
    internal abstract class DmsBaseValidator
    {
        #region fields..
        #region normal...

        private IMessageManager _messageManager;
        #endregion

        #endregion

        #region ctors + dtor +-----------------------------------------------
        protected DmsBaseValidator(WorkItem workItem)
        {
            WorkItem = workItem;
        }
        #endregion

        #region properties..
        protected WorkItem WorkItem { get; set; }

        /// <summary>
        /// WorkItem must be set before the first message is shown. The lookup happens once, and the
        /// cached manager is reused even if WorkItem changes later.
        /// </summary>
        protected IMessageManager MessageManager
        {
            get
            {
                if (_messageManager == null)
                {
                    _messageManager = WorkItem.Services.Get<IMessageManager>();
                }
                return _messageManager;
            }
        }
        #endregion
    }
}
