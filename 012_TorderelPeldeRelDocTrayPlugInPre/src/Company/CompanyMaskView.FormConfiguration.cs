/*
 * Applies the mask configuration of the archive data section (program part CompanyArchive,
 * configuration IndexDataFormConfigurationKey of the presentation) and shows the extender
 * sections, then sizes the sections again.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company
{
    public partial class CompanyMaskView
    {
        private void UpdateFormConfiguration(string propertyName)
        {
            var presentation = Controller.CompanyMaskPresentation;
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
