/*
 * Checks that switching on image and tooltip for a label through the presentation provider leaves
 * the label's own text unchanged when no text is managed for its key.
 */
using System.Windows.Forms;
using Torderel.Framework.PresentationModel;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Xunit;

namespace Enterprise.Tests.P011
{
    /// <summary>
    /// The provider that gives a mask's controls their text, image and tooltip by presentation key.
    /// </summary>
    public class PresentationProviderTests
    {
        [Fact]
        public void ImageAndToolTip_OnALabelWhoseTextIsNotManaged_KeepTheLabelsText()
        {
            var workItem = new UIWorkItem();
            // The presentation manager is registered in the work item's services before the
            // provider is given that work item as its owner.
            workItem.Services.Add<IPresentationManager>(new PresentationManager());
            using (var provider = new PresentationProvider { OwnerWorkItem = workItem })
            using (var label = new Label { Text = "Weitere Personen:" })
            {
                provider.SetPresentationKey(label, "MultiIndexingDataView.Persons");
                provider.SetUseImage(label, true);
                provider.SetUseToolTip(label, true);

                // Only image and tooltip were switched on, so the text set on the label must come
                // through untouched.
                Assert.Equal("Weitere Personen:", label.Text);
            }
        }
    }
}
