/*
 * Applies the mask configuration of the archive data section (program part AssociationArchive,
 * configuration IndexDataFormConfigurationKey of the presentation) and shows the extender
 * sections, then sizes the sections again.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association
{
    public partial class AssociationMaskView
    {
        private void UpdateFormConfiguration(string propertyName)
        {
            var presentation = Controller.AssociationMaskPresentation;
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
