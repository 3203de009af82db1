/*
 * Checks how the error provider presentation turns validation findings into messages on a view's
 * error and warning providers. Each finding names a data object and a property, and only the
 * control whose binding points at that same object and property is marked; the view hands over its
 * three providers through IErrorProviderOwner. Each call replaces what the previous call showed,
 * and an empty set of findings clears the marks.
 */
using System.Windows.Forms;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.Validation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Xunit;

namespace Enterprise.Tests.P012
{
    /// <summary>
    /// Validation before filing: the error provider presentation marks the control bound to
    /// the property a validation finding names, on the view's error provider.
    /// </summary>
    public class ErrorProviderTests
    {
        /// <summary>
        /// The bound data object; a finding marks a control only when it names this instance and
        /// one of its bound properties.
        /// </summary>
        public class IndexData
        {
            public string Topic { get; set; }

            public string Note { get; set; }
        }

        private sealed class MaskView : UserControl, IErrorProviderOwner
        {
            public ErrorProvider ErrorProvider { get; } = new ErrorProvider();

            public ErrorProvider WarningProvider { get; } = new ErrorProvider();

            public ErrorProvider InformationProvider { get; } = new ErrorProvider();
        }

        [Fact]
        public void ShowErrors_MarksTheBoundControlOfTheFindingOnly()
        {
            var workItem = new UIWorkItem();
            var messageManager = new MessageManager();
            workItem.Services.Add<IMessageManager>(messageManager);
            // The mapper and the presentation are given the same message manager instance.
            workItem.Services.Add<IValidationMessageMapper>(new ValidationMessageMapper(messageManager));
            workItem.Services.Add<IResourceDataManager>(new ResourceDataManager());
            var indexData = new IndexData();
            var bindingSource = new BindingSource { DataSource = indexData };
            var view = new MaskView();
            var topic = new TextBox();
            var note = new TextBox();
            topic.DataBindings.Add("Text", bindingSource, "Topic");
            note.DataBindings.Add("Text", bindingSource, "Note");
            view.Controls.Add(topic);
            view.Controls.Add(note);
            // The second finding names a fresh IndexData rather than the bound one, so even though
            // it names Note, the note box must stay unmarked.
            var results = new ValidationResultCollection
            {
                new ValidationResult("DKO10017", indexData, "Topic"),
                new ValidationResult("DKO10017", new IndexData(), "Note"),
            };

            new DmsErrorProviderPresentation(workItem, messageManager).ShowErrors(view, view, results);

            // The message text of the plug-in gets the field's caption (here its bound property).
            Assert.Equal("Der Text im Feld Topic ist zu lang.", view.ErrorProvider.GetError(topic));
            Assert.Equal(string.Empty, view.ErrorProvider.GetError(note));
            Assert.Equal(string.Empty, view.WarningProvider.GetError(topic));

            // A message of severity Warning goes to the warning provider.
            new DmsErrorProviderPresentation(workItem, messageManager).ShowErrors(view, view, new ValidationResultCollection { new ValidationResult("DKO10067", indexData, "Note") });
            // The warning for Note lands on the warning provider, and the topic box's earlier
            // error is gone, so this call replaced the previous marks.
            Assert.False(string.IsNullOrEmpty(view.WarningProvider.GetError(note)));
            Assert.Equal(string.Empty, view.ErrorProvider.GetError(topic));

            // An empty collection clears the warning left by the previous call.
            new DmsErrorProviderPresentation(workItem, messageManager).ShowErrors(view, view, new ValidationResultCollection());
            Assert.Equal(string.Empty, view.WarningProvider.GetError(note));
        }
    }
}
