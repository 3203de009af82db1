/*
 * Windows Forms panel that shows the extra courses and persons chosen for a document and forwards
 * every browse and delete click to the active IMultiIndexingDataExtender. The extender is the
 * first active one reported by the controller's association mask presentation, and it is cached in
 * a field. OnLoad resolves the extender, binds the controls to it once, and fills the copy/link
 * option set with localized entries. The displayed texts, the option choice and the enabled state
 * of the delete buttons all come from extender properties through the binding source, so the view
 * keeps no selection state of its own.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Windows.Controls;


namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.Extender
{
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.Extender.MultiIndexingDataView")]
    public partial class MultiIndexingDataView : AssociationMaskBaseView
    {
        /// <summary>
        /// Cache filled either lazily by the property getter or directly in OnLoad.
        /// </summary>
        private IMultiIndexingDataExtender _multiIndexingDataExtender;

        public MultiIndexingDataView()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                this.InitializeComponent();
            }
        }


        [ServiceDependency]
        public IResourceDataManager ResourceDataManager { get; set; }

        /// <summary>
        /// Returns null while Controller is null; First() throws when no extender of this type is
        /// active.
        /// </summary>
        private IMultiIndexingDataExtender MultiIndexingDataExtender
        {
            get
            {
                if (_multiIndexingDataExtender == null && Controller != null)
                {
                    this._multiIndexingDataExtender = Controller.AssociationMaskPresentation.GetActiveExtenders<IMultiIndexingDataExtender>().First();
                }

                return this._multiIndexingDataExtender;
            }

            set { this._multiIndexingDataExtender = value; }
        }


        protected override void OnLoad(EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, e))
            {
                base.OnLoad(e);

                this.presentationProvider.OwnerWorkItem = Controller.WorkItem;

                // Overwrites the cache unconditionally, so OnLoad always uses the current first
                // active extender even if the getter cached an earlier one.
                this.MultiIndexingDataExtender = Controller.AssociationMaskPresentation.GetActiveExtenders<IMultiIndexingDataExtender>().First();

                // Guards against binding twice, because adding a second binding for the same
                // control property throws.
                if (this.bindingSource.DataSource == null && Controller.AssociationMaskPresentation != null)
                {
                    SetBindings();
                }

                var createCopyText = ResourceDataManager.Get<string>("MultiIndexingDataView.CreateCopy_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
                var createLinkText = ResourceDataManager.Get<string>("MultiIndexingDataView.CreateLink_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");

                // Entry values are MultiIndexArchiveType members, so the SelectedValue binding can
                // match the extender's property to one of these two entries.
                this.optMultiIndexArchiveType.Items.Add(new ControlEntry(MultiIndexArchiveType.CreateCopy, createCopyText));
                this.optMultiIndexArchiveType.Items.Add(new ControlEntry(MultiIndexArchiveType.CreateLink, createLinkText));
            }
        }

        protected override void SetBindings()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                // The data source is set before the bindings are added so their member names
                // resolve against the extender.
                this.bindingSource.DataSource = this.MultiIndexingDataExtender;

                this.txtCourseOfLectures.DataBindings.Add("Text", this.bindingSource, "SelectedCourseOfLecturesAsString", true, DataSourceUpdateMode.OnPropertyChanged);
                this.txtPersons.DataBindings.Add("Text", this.bindingSource, "SelectedPersonsAsString", true, DataSourceUpdateMode.OnPropertyChanged);

                // Two-way with OnPropertyChanged, so picking an option writes
                // MultiIndexArchiveType to the extender at once.
                this.optMultiIndexArchiveType.DataBindings.Add("SelectedValue", this.bindingSource, "MultiIndexArchiveType", true, DataSourceUpdateMode.OnPropertyChanged);

                // The delete buttons are enabled only while the extender reports a selection.
                this.btnDeleteCourseOfLectures.DataBindings.Add("Enabled", this.bindingSource, "HasSelectedCourseOfLectures", true, DataSourceUpdateMode.OnPropertyChanged);
                this.btnDeletePersons.DataBindings.Add("Enabled", this.bindingSource, "HasSelectedPersons", true, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        #region Event-Handler
        /// <summary>
        /// These handlers only delegate; the controls change afterwards only through the bindings
        /// set up in SetBindings.
        /// </summary>
        private void btnBrowseCourseOfLecture_Click(object sender, EventArgs e)
        {
            this.MultiIndexingDataExtender.MultiSelectedCourseOfLectures();
        }

        private void btnDeleteCourseOfLecture_Click(object sender, EventArgs e)
        {
            this.MultiIndexingDataExtender.DeleteSelectedCourseOfLectures();
        }

        private void btnBrowsePerson_Click(object sender, EventArgs e)
        {
            this.MultiIndexingDataExtender.MultiSelectedPersons();
        }

        private void btnDeletePersons_Click(object sender, EventArgs e)
        {
            this.MultiIndexingDataExtender.DeletePersons();
        }
        #endregion
    }
}
