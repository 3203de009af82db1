/*
 * Places the archive data view (smart part Torderel.PeldeRel.DocTrayPlugIn.Company.ArchiveData) in
 * its section once, applies the mask configuration of the archive data section (program part CompanyArchive,
 * configuration IndexDataFormConfigurationKey of the presentation) and shows the extender
 * sections, then sizes the sections again.
 */
using System;
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company
{
    public partial class CompanyMaskView
    {
        private void UpdateFormConfiguration(string propertyName)
        {
            var presentation = Controller.CompanyMaskPresentation;
            if (deckWorkspaceArchiveData.ActiveSmartPart == null)
            {
                var smartPart = Controller.WorkItem.Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "Torderel.PeldeRel.DocTrayPlugIn.Company.ArchiveData", Controller.WorkItem);
                deckWorkspaceArchiveData.Show(smartPart);
                ((CompanyMaskBaseView)smartPart).ChildControlSizeChanged += (sender, e) => CalculateHeight(deckWorkspaceArchiveData);
            }

            var configuration = MaskConfigurationManager.GetConfiguration(ProgramParts.CompanyArchive, presentation.IndexDataFormConfigurationKey);
            if (configuration != null)
            {
                MaskConfigurationManager.ApplyConfiguration(configuration, colPanelArchive, presentation.ConfirmConfigurationValue);
            }

            ShowExtenders();
            CalculateHeight(null);
        }
    }
}
