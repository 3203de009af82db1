/*
 * Tears down and drives part of an archive filing form. On disposal it unhooks event handlers,
 * clears the data bindings of every combo box, text box and date field, drops the controller, and
 * then disposes each list binding source. While the form is alive, a property-change handler can
 * rebind the tax client combo when its lazily loaded list gains an entry. A controller handler
 * either rebuilds all bindings or redraws validation errors, depending on which state key changed.
 * Button handlers pass picker requests to the controller's association mask presentation, so
 * Controller and that presentation must be set when they run. Two date buttons write today's date,
 * in the current culture's short format, into their fields.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.Framework;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Controls.ExtenderProviders;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association
{
    using Torderel.Framework.Diagnostics;
    /// <summary>
    /// The association maske archive data view
    /// </summary>
    public partial class AssociationArchiveDataView : AssociationMaskBaseView
    {
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed teardown runs only when called from Dispose(). On a finalizer call, where
            // disposing is false, only the base class runs.
            if (disposing)
            {
                // The presentation can be null, so the handler is unhooked only when one exists.
                // Unhooking stops the presentation from keeping this view alive and from calling
                // into a disposed form.
                if (this.Controller.AssociationMaskPresentation != null)
                {
                    this.Controller.AssociationMaskPresentation.PropertyChanged -=
                        this.AssociationMaskPresentation_PropertyChanged;
                }

                // The topic description combo has extra handlers on itself and on its binding
                // source, so they are removed before the shared combo cleanup runs.
                if (this.cmbTopicDescription != null) 
                {
                    cmbTopicDescription.SelectedValueChanged -= CmbTopicDescription_SelectedValueChanged;
                    this.bindingSourceComboTopicDescription.ListChanged -= BindingSourceComboTopicDescription_ListChanged;
                    this.DisposeCombo(this.cmbTopicDescription);
                }

                // Each combo loses its drop-down handler, bindings and data source before the
                // binding sources below are disposed, so no combo is still reading from a disposed
                // list.
                this.DisposeCombo(this.cmbCourseOfLecture);
                this.DisposeCombo(this.cmbTopic);
                this.DisposeCombo(this.cmbOccasion);
                this.DisposeCombo(this.cmbDocumentState);
                this.DisposeCombo(this.cmbArea);
                this.DisposeCombo(this.cmbFolder);
                this.DisposeCombo(this.cmbRegister);
                this.DisposeCombo(this.cmbTaxClient);
                this.DisposeCombo(this.cmbPerson);
                this.DisposeCombo(this.cmbResponsible);
                this.DisposeCombo(this.cmbPlaceOfFinding);
                this.DisposeCombo(this.cmbAuthor);
                this.DisposeCombo(this.cmbPriority);

                // Clearing the bindings of the plain editors detaches them from the bound data
                // objects, so those objects no longer track the controls.
                this.txtNote.DataBindings.Clear();
                this.txtTopic.DataBindings.Clear();
                this.txtTopicExtension.DataBindings.Clear();
                this.txtTopic.DataBindings.Clear();
                this.dtDocumentDate.DataBindings.Clear();
                this.dtReminderDate.DataBindings.Clear();
                this.dtDateOfInboundCommunication.DataBindings.Clear();
                this.dtDateOfOutboundCommunication.DataBindings.Clear();
                this.chkTemplate.DataBindings.Clear();
                this.dtDocumentDeleteDate.DataBindings.Clear();
                this.txtNoticeEmployee.DataBindings.Clear();

                // Controller is dropped only after the presentation unsubscribe above, which reads
                // it; moving this line earlier would make that step fail.
                this.Controller = null;

                if (this.cmbTopicDescription != null) 
                {
                    this.bindingSourceComboTopicDescription.ListChanged -= this.BindingSourceComboTopicDescription_ListChanged;
                    this.DisposeCombo(this.cmbTopicDescription);
                }

                // Binding sources are disposed only after every control bound to them has been
                // cleared. Each is passed by ref so that DisposeBindingSource can null the field,
                // and a later call then finds nothing left to free.
                this.DisposeBindingSource(ref this.bindingSourceComboCourseOfLecture);
                this.DisposeBindingSource(ref this.bindingSourceComboTopic);
                this.DisposeBindingSource(ref this.bindingSourceComboOccasion);
                this.DisposeBindingSource(ref this.bindingSourceComboDocumentState);
                this.DisposeBindingSource(ref this.bindingSourceComboArea);
                this.DisposeBindingSource(ref this.bindingSourceComboFolder);
                this.DisposeBindingSource(ref this.bindingSourceComboRegister);
                this.DisposeBindingSource(ref this.bindingSourceComboTaxClients);
                this.DisposeBindingSource(ref this.bindingSourceComboReferenceNumbers);
                this.DisposeBindingSource(ref this.bindingSourceComboPerson);
                this.DisposeBindingSource(ref this.bindingSourceComboPlacesOfFinding);
                this.DisposeBindingSource(ref this.bindingSourceComboAuthor);
                this.DisposeBindingSource(ref this.bindingSourceComboPriority);
                this.DisposeBindingSource(ref this.bindingSource);

                // components holds the designer-created components and is null when none were
                // added.
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            // The base class runs in both paths, after this class has finished its own cleanup.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Disposes the combo.
        /// </summary>
        /// <param name="comboBox">The combo box.</param>
        private void DisposeCombo(ExtendedGridComboBox comboBox)
        {
            // A null combo is skipped, so fields that were never created do not throw.
            if (comboBox != null)
            {
                // The handler is removed first, then the bindings and the data source, so the
                // combo keeps no reference to this view or its lists.
                comboBox.BeforeShowDropDown -= this.ComboBeforeShowDropDown;
                comboBox.DataBindings.Clear();
                comboBox.DataSource = null;
            }
        }

        /// <summary>
        /// Clears and Disposes a BindingSource
        /// </summary>
        /// <param name="source">the BindingSource</param>
        private void DisposeBindingSource(ref BindingSource source)
        {
            // The null check makes repeated calls harmless, because after the first call the
            // caller's field is null.
            if (source != null)
            {
                source.Dispose();
                source = null;
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the AssociationMaskPresentation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void PropertyChangedUpdateUi(object sender, PropertyChangedEventArgs e)
        {
            // The trace scope wraps the whole method, so the early return below still closes it.
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, sender, e))
            {
                
                ExtendedGridComboBox combo=null;
                // Only SelectedClientId maps to a combo, the tax client combo. Any other property
                // leaves combo null, and the method returns without doing any work.
                switch (e.PropertyName)
                {
                    
                    case "SelectedClientId":
                        
                            combo = this.cmbTaxClient;

                    break;

                    default:
                        break;
                }

                if (combo == null)
                {
                    return;
                }

                // The combo is refreshed only when it is backed by a BindingSource whose list
                // implements ILazyLoadCollection; any other data source is left alone.
                BindingSource bindingSource = combo.DataSource as BindingSource;
                if (bindingSource != null)
                {
                    ILazyLoadCollection lazyLoadingList = 
                        bindingSource.DataSource as ILazyLoadCollection;
                    if (lazyLoadingList != null)
                    {
                        // A list that is not yet fully loaded gets a single entry loaded on demand
                        // instead of the whole list.
                        if (!lazyLoadingList.IsLoaded)
                        {
                            bool isUpdateNeeded = false;
                            // For SelectedClientId, LoadSingleValue is given the current
                            // presentation. A true result means the list changed and the combo
                            // must be rebound.
                            switch (e.PropertyName)
                            {
                                case "SelectedClientId":
                                    isUpdateNeeded = lazyLoadingList.LoadSingleValue(
                                        this.Controller.AssociationMaskPresentation, true);
                                    break;

                                default:
                                    break;
                            }

                            if (isUpdateNeeded)
                            {
                                // Column auto-formatting is switched on before the data source is
                                // reassigned, so the drop-down builds its columns from the updated
                                // list.
                                if (!combo.DropDownControl.AutoColumnFormatting)
                                {
                                    combo.DropDownControl.AutoColumnFormatting = true;
                                }
                                // Reassigning the same BindingSource makes the combo re-read the
                                // changed list. ReadValue then pushes each bound value back into
                                // the control, so the selected entry is shown.
                                combo.DataSource = bindingSource;
                                foreach (Binding binding in combo.DataBindings)
                                {
                                    binding.ReadValue();
                                }

                                // FormatCombo runs last because the columns exist only after the
                                // rebind.
                                FormatCombo(combo);
                            }
                        }
                        else if (!combo.DropDownControl.AutoColumnFormatting)
                        {
                            // A fully loaded list is rebound only once. After auto-formatting is
                            // on, later changes skip this branch.
                            combo.DropDownControl.AutoColumnFormatting = true;
                            combo.DataSource = bindingSource;
                            
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Handles the PropertyChanged event of the Controller control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, sender, e))
            {
                // The property names are full state keys. A new presentation object needs every
                // binding rebuilt, while new validation results only need the errors redrawn on
                // this view.
                switch (e.PropertyName)
                {
                    case "PeldeRel.Dokumentekorb.Presentation.StateKey.AssociationMaskPresentation":
                        this.SetBindings();
                        break;
                    case "PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults":
                        // Errors are shown only when an error provider presentation exists;
                        // without one, the validation results are not displayed here.
                        if (this.ErrorProviderPresentation != null)
                        {
                            this.ErrorProviderPresentation.ShowErrors(this, this, this.Controller.ValidationResults);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Browses the notice employees.
        /// </summary>
        private void btnBrowseNoticeEmployee_Click(object sender, EventArgs e)
        {
            // Each browse or delete button only forwards to the presentation, which owns the
            // picker logic. A null Controller or presentation here would throw.
            this.Controller.AssociationMaskPresentation.BrowseMultipleUsers();
        }

        /// <summary>
        /// Clicks the browse reference number.
        /// </summary>
        private void btnBrowseReferenceNumbers_Click(object sender, EventArgs e)
        {
            this.Controller.AssociationMaskPresentation.BrowseReferenceNumber();
        }

        private void btnDeleteReferenceNumber_Click(object sender, EventArgs e)
        {
            this.Controller.AssociationMaskPresentation.DeleteReferenceNumber();
        }

        /// <summary>
        /// Browses the person.
        /// </summary>
        private void btnBrowsePerson_Click(object sender, EventArgs e)
        {
            this.Controller.AssociationMaskPresentation.BrowsePerson();
        }

        /// <summary>
        /// Browses the course of lecture.
        /// </summary>
        private void btnBrowseCourseOfLecture_Click(object sender, EventArgs e)
        {
            this.Controller.AssociationMaskPresentation.BrowseCourseOfLecture();
        }

        /// <summary>
        /// Browses the occassion.
        /// </summary>
        private void btnBrowseOccassion_Click(object sender, EventArgs e)
        {
            this.Controller.AssociationMaskPresentation.BrowseOccassion();
        }

        /// <summary>
        /// Browses the topic rule.
        /// </summary>
        private void btnBrowseTopicRules_Click(object sender, EventArgs e)
        {
            this.Controller.AssociationMaskPresentation.BrowseTopicRule();
        }

        /// <summary>
        /// Browses the ablage rahmen info.
        /// </summary>
        private void btnBrowseAblageRahmenInfo_Click(object sender, EventArgs e)
        {
            this.Controller.AssociationMaskPresentation.BrowseAblageRahmenInfo();
        }

        private void btnDateOfInboundCommunication_Click(object sender, EventArgs e)
        {
            // The date is written as text in the culture's short date format, so the field
            // receives it as if it had been typed.
            this.dtDateOfInboundCommunication.Text = this.GetTodayAsString();
        }

        private void btnDateOfOutboundCommunication_Click(object sender, EventArgs e)
        {
            this.dtDateOfOutboundCommunication.Text = this.GetTodayAsString();
        }

        private string GetTodayAsString()
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                // DateTime.Today has a midnight time, and "d" keeps only the date in the current
                // culture's short pattern, for example day.month.year under a German culture or
                // month/day/year under en-US.
                string result = DateTime.Today.ToString("d");
                // The result is recorded on the trace before returning, so verbose traces show
                // which date string was filled in.
                Tracer.SetMethodReturnValue(trace, result);
                return result;
            }
        }
    }
}
