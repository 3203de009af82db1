/*
 * Hosts a deck workspace in a modal dialog window, with OK, Cancel and help buttons beneath it, so
 * a browsing item selection view can be shown in the deck while the caller waits for the user. The
 * window settings come from the designer's WindowSmartPartInfo, which GetSmartPartInfo hands out
 * through the info provider. The host therefore shows the window modal, centred on its parent and
 * at least 800 by 600. IsCanceled starts true, and only the OK click sets it to false before
 * closing the parent form, so closing the window any other way leaves it true. The caller reads
 * IsCanceled once the modal window has closed.
 */
using System;
using System.Windows.Forms;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    /// <summary>
    /// Smart part to be used for selecting a browsing item
    /// </summary>
    [SmartPart(typeof(IDmsBrowsingItemSelectorSmartPart))]
    public partial class BrowsingItemSelectorView : UserControl, ISmartPartInfoProvider, IDmsBrowsingItemSelectorSmartPart
    {
        /// <summary>
        /// Indicates, if the user canceled the selector
        /// </summary>
        public bool IsCanceled { get; set; }

        /// <summary>
        /// Main constructor for the UserControl
        /// </summary>
        public BrowsingItemSelectorView()
        {
            using (var methodTracer = Torderel.Framework.Diagnostics.Tracer.TraceMethod(Namespace.TraceCategory))
            {
                // InitializeComponent must run first, because it creates infoProvider, the buttons
                // and the OK click wiring that the rest of the class relies on.
                this.InitializeComponent();
                //Per default, the selector is canceled
                this.IsCanceled = true;
            }
        }

        #region ISmartPartInfoProvider Members

        /// <summary>
        /// Retrieves a smart part info
        /// </summary>
        /// <param name="smartPartInfoType">Type of the smart part info</param>
        /// <returns>The smart part info</returns>
        public ISmartPartInfo GetSmartPartInfo(System.Type smartPartInfoType)
        {
            using (var methodTracer = Torderel.Framework.Diagnostics.Tracer.TraceMethod(Namespace.TraceCategory, smartPartInfoType))
            {
                // The provider holds only windowSmartPartInfo, which InitializeComponent adds, so
                // that window description is what the host gets for this view.
                var returnValue = infoProvider.GetSmartPartInfo(smartPartInfoType);
                
                methodTracer.SetMethodReturnValue(returnValue);
                return returnValue;
            }
        }

        /// <summary>
        /// Event that occures, when the smart part info is updated
        /// </summary>
        public event EventHandler RefreshSmartPartInfo;

        /// <summary>
        /// Fires the <see cref="RefreshSmartPartInfo"/> event to update the smart part info
        /// </summary>
        private void FireRefreshSmartPartInfo()
        {
            using (var methodTracer = Torderel.Framework.Diagnostics.Tracer.TraceMethod(Namespace.TraceCategory))
            {
                // Copying the delegate to a local before the null check means a handler removed
                // between the check and the call cannot cause a call on null.
                var refreshSmartPartInfo = RefreshSmartPartInfo;
                if (refreshSmartPartInfo != null)
                {
                    refreshSmartPartInfo(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region IWindow Members

        /// <summary>
        /// Provides access to implementation-specific information
        /// </summary>
        /// <remarks>
        /// Note to Inheritors: For adapter implementations, never return this, always
        /// return the content object (the window that is being adapted)
        /// </remarks>
        public object PlatformObject
        {
            get
            {
                using (var methodTracer = Torderel.Framework.Diagnostics.Tracer.TraceMethod(Namespace.TraceCategory))
                {
                    // Returns the control itself because this view is not an adapter for another
                    // window, which matches IsAdapter returning false.
                    object returnValue = this;
                    
                    methodTracer.SetMethodReturnValue(returnValue);
                    return returnValue;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this window is an adapter to another window concept
        /// </summary>
        /// <value><c>true</c> if this instance is an adapter; otherwise, <c>false</c>.</value>
        /// <remarks>
        /// Note to Inheritors: For adapter implementations, return true here
        /// </remarks>
        public bool IsAdapter
        {
            get
            {
                using (var methodTracer = Torderel.Framework.Diagnostics.Tracer.TraceMethod(Namespace.TraceCategory))
                {
                    methodTracer.SetMethodReturnValue(false);
                    return false;
                }
            }
        }

        #endregion

        #region IKeyedObject

        /// <summary>
        /// Gets the key of the item.
        /// </summary>
        /// <value>The key of the item.</value>
        public string Key { get; set; }

        #endregion

        #region ISmartPart Members

        /// <summary>
        /// Gets the torderel smart part manager.
        /// </summary>
        /// <value>The dms smart part manager.</value>
        [ServiceDependency]
        public ISmartPartManager SmartPartManager { get; set; }

        #endregion

        #region IBuilderAware Members

        /// <summary>
        /// This method gets called when the object was built up by the builder, and is hooking 
        /// point used to hook up such an object into the surrounding infrastructure.
        /// </summary>
        /// <remarks>
        /// Note: this method cannot take an interface reference to the builder as argument, 
        /// because that would cause a memory leak.
        /// </remarks>
        /// <param name="id">The ID.</param>
        public void OnBuiltUp(string id)
        {
            // The id the builder gives the view becomes Key, so the view is identified by the same
            // id it was built under.
            using (var methodTracer = Torderel.Framework.Diagnostics.Tracer.TraceMethod(Namespace.TraceCategory, id))
            {
                //Set the key to the specified id
                Key = id;
            }
        }

        /// <summary>
        /// This method gets called when the object is going to be destroyed. This is needed, because
        /// within the builder, we cannot create strong references to other objects (they would be 
        /// never garbage collected). Therefore, we use weak references instead. However, this means
        /// that we cannot hook up alloc other services that we might need during dismantling. Therefore,
        /// this method is needed.
        /// </summary>
        public void OnTearingDown()
        {
        }

        #endregion

        /// <summary>
        /// Wired to btnOk.Click in InitializeComponent. Cancel has no handler in this class, so it
        /// leaves IsCanceled at its default of true.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            using (var methodTracer = Torderel.Framework.Diagnostics.Tracer.TraceMethod(Namespace.TraceCategory, sender, e))
            {
                // Set before the close, so the value is already false when any closing handlers
                // run and when the caller checks it afterwards.
                IsCanceled = false;
                // FindForm walks up to the form that hosts this control. If the view is not yet
                // inside a form, nothing is closed, but IsCanceled is still false.
                var parentForm = this.FindForm();
                if (parentForm != null)
                {
                    parentForm.Close();
                }
            }
        }
    }
}
