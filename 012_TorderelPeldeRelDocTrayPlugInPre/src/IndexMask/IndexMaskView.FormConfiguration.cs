/*
 * Places the archive data view (smart part PeldeRel.Dokumentekorb.Presentation.ArchiveDataView)
 * in its section once, applies the mask configuration of the archive data section (program part
 * DocumentBasketArchiveData, configuration IndexDataFormConfigurationKey of the presentation) and
 * shows the extender sections, then sizes the sections again.
 */
using System;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.IndexMask
{
    public partial class IndexMaskView
    {
        private void UpdateFormConfiguration(string propertyName)
        {
            var presentation = this.Controller.IndexMaskPresentation;
            if (this.deckWorkspaceArchiveData.ActiveSmartPart == null)
            {
                var smartPart = this.Controller.WorkItem.Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Dokumentekorb.Presentation.ArchiveDataView", this.Controller.WorkItem);
                this.deckWorkspaceArchiveData.Show(smartPart);
                ((IndexMaskBaseView)smartPart).ChildControlSizeChanged += (sender, e) => this.CalculateHeight(this.deckWorkspaceArchiveData);
            }

            var configuration = this.MaskConfigurationManager.GetConfiguration(ProgramParts.OfficeDocumentBasketArchiveData, presentation.IndexDataFormConfigurationKey);
            if (configuration != null)
            {
                this.MaskConfigurationManager.ApplyConfiguration(configuration, this.colPanelArchive, presentation.ConfirmConfigurationValue);
            }

            foreach (var section in new[] { this.colPanelInboundCommunicationData, this.colPanelOutboundCommunicationData, this.colPanelPeriodData, this.colPanelCustomFields })
            {
                this.ShowExtender(section.Tag.ToString(), section, (Torderel.Framework.Windows.Forms.DeckWorkspace)section.Controls[0]);
            }

            this.CalculateHeight(null);
        }
    }
}
