/*
 * Places the archive data view (smart part Torderel.PeldeRel.DocTrayPlugIn.Association.ArchiveData)
 * in its section once, applies the mask configuration of the archive data section (program part AssociationArchive,
 * configuration IndexDataFormConfigurationKey of the presentation) and shows the extender
 * sections, then sizes the sections again.
 */
using System;
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association
{
    public partial class AssociationMaskView
    {
        private void UpdateFormConfiguration(string propertyName)
        {
            var presentation = Controller.AssociationMaskPresentation;
            if (deckWorkspaceArchiveData.ActiveSmartPart == null)
            {
                var smartPart = Controller.WorkItem.Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "Torderel.PeldeRel.DocTrayPlugIn.Association.ArchiveData", Controller.WorkItem);
                deckWorkspaceArchiveData.Show(smartPart);
                ((AssociationMaskBaseView)smartPart).ChildControlSizeChanged += (sender, e) => CalculateHeight(deckWorkspaceArchiveData);
            }

            var configuration = MaskConfigurationManager.GetConfiguration(ProgramParts.AssociationArchive, presentation.IndexDataFormConfigurationKey);
            if (configuration != null)
            {
                MaskConfigurationManager.ApplyConfiguration(configuration, colPanelArchive, presentation.ConfirmConfigurationValue);
            }

            ShowExtenders();
            CalculateHeight(null);
        }
    }
}
