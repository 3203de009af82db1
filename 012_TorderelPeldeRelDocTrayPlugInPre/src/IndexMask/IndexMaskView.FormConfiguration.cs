/*
 * Applies the mask configuration of the archive data section (program part
 * DocumentBasketArchiveData, configuration IndexDataFormConfigurationKey of the presentation) and
 * shows the extender sections, then sizes the sections again.
 */
using Torderel.Framework.Windows.Controls;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.IndexMask
{
    public partial class IndexMaskView
    {
        private void UpdateFormConfiguration(string propertyName)
        {
            var presentation = this.Controller.IndexMaskPresentation;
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
