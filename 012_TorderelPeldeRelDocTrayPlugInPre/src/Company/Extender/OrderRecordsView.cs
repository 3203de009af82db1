/*
 * Binds a receipt number box and a receipt date box to the first active order records extender. On
 * load the view takes that extender from the company mask presentation. Only while the binding
 * source is still empty, it points the source at the extender and binds each box's Text to
 * RecordNumber and RecordDate.
 */
using System;
using System.Linq;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.Framework.PresentationModel.SmartParts;
using System.Windows.Forms;
using Torderel.Framework;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.OrderRecordsView")]
    public partial class OrderRecordsView : CompanyMaskBaseView
    {
        #region - Fields ( private ) -
        /// <summary>
        /// Referenziert auf das zugehörige Extender Objekt.
        /// </summary>
        private IOrderRecordsExtender orderRecordsExtender;
        #endregion

        #region  - Properties ( public ) -

        /// <summary>
        /// the installed environment manager service, injected as service dependency
        /// </summary>
        [ServiceDependency]
        public Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services.IInstalledEnvironmentManager InstalledEnvironmentManager
        { get; set; }
        #endregion

        #region - General ( public ) -
        /// <summary>
        /// in this constructor initialize all. please try to delegate the other
        /// initializations to appropriate moments.
        /// </summary>
        public OrderRecordsView()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                InitializeComponent();
            }
        }
        /// <summary>
        /// OnLoad Event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, e))
            {
                base.OnLoad(e);

                // First throws when no IOrderRecordsExtender is active; when several are active,
                // only the first one is edited here.
                orderRecordsExtender = Controller.CompanyMaskPresentation.GetActiveExtenders<IOrderRecordsExtender>().First();

                // The empty-source check lets SetBindings run only once, because adding a second
                // Text binding to the same box would throw.
                if (bindingSource.DataSource == null && Controller.CompanyMaskPresentation != null)
                {
                    SetBindings();
                }

                // Damit die Tooltips aus den ResourcesDictionaries geladen werden können
                this.presentationProvider.OwnerWorkItem = this.Controller.WorkItem;
            }
        }

        protected override void SetBindings()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                // The data source must be set before the Text bindings are added, so that each
                // binding can resolve RecordNumber and RecordDate on the extender.
                bindingSource.DataSource = orderRecordsExtender;

                txtRecordNumber.DataBindings.Add("Text", bindingSource, "RecordNumber", true, DataSourceUpdateMode.OnPropertyChanged);
                // With formatting enabled, the binding converts the date box's text, up to ten
                // characters, to and from RecordDate's type, and OnPropertyChanged passes each
                // edit to the extender straight away.
                dtRecordDate.DataBindings.Add("Text", bindingSource, "RecordDate", true, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer creates bindingSource inside components, so disposing the container
            // releases it as well.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
