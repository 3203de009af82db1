/*
 * The diagnostics window of the Office integration (setting ShowDocumentMetadata): the field
 * mappings ask for it before they run, and it opens when the document's adapter next hands over
 * its metadata (which a mapping's property lookup requests), showing application, document name,
 * the additional information and that metadata.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.Diagnostics
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Torderel.PeldeRel.Shared.Interfaces;

    [DmsService(typeof(IOiDocumentMetadataVisualizer))]
    public sealed class OiDocumentMetadataVisualizer : IOiDocumentMetadataVisualizer
    {
        // application, document and additional information the window was asked for, until the adapter delivers
        private string[] _documentToShow;

        public void RequestDocumentMetadata(Action<IDictionary<string, string>> deliverDocumentMetadata)
        {
            string[] document = _documentToShow;
            if (document == null)
            {
                return;
            }
            _documentToShow = null;
            var documentMetadata = new Dictionary<string, string>();
            deliverDocumentMetadata?.Invoke(documentMetadata);
            var lines = new List<string> { "Anwendung: " + document[0], "Dokument: " + document[1], "Zusatzinformation: " + document[2], "Metadaten:" };
            lines.AddRange(documentMetadata.Select(entry => "    " + entry.Key + " = " + entry.Value));
            using (var form = new Form { Text = "Dokument-Metadaten", Width = 520, Height = 360, StartPosition = FormStartPosition.CenterScreen })
            {
                var text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Text = string.Join(Environment.NewLine, lines) };
                var close = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(text);
                form.Controls.Add(close);
                form.AcceptButton = close;
                form.CancelButton = close;
                form.ActiveControl = close;
                form.ShowDialog();
            }
        }

        public void ShowDocumentMetadata(string applicationName, string documentName, string additionalInfo)
        {
            _documentToShow = new[] { applicationName, documentName, additionalInfo };
        }
    }
}
