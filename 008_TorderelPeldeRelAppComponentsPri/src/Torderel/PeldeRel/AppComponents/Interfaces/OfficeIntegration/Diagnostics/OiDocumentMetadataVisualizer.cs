/*
 * The diagnostics window of the Office integration (setting ShowDocumentMetadata): a document
 * adapter hands over its metadata on request, and the window shows application, document name,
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
        // the metadata the last adapter delivered
        private IDictionary<string, string> _documentMetadata = new Dictionary<string, string>();

        public void RequestDocumentMetadata(Action<IDictionary<string, string>> deliverDocumentMetadata)
        {
            var documentMetadata = new Dictionary<string, string>();
            deliverDocumentMetadata?.Invoke(documentMetadata);
            _documentMetadata = documentMetadata;
        }

        public void ShowDocumentMetadata(string applicationName, string documentName, string additionalInfo)
        {
            var lines = new List<string> { "Anwendung: " + applicationName, "Dokument: " + documentName, "Zusatzinformation: " + additionalInfo, "Metadaten:" };
            lines.AddRange(_documentMetadata.Select(entry => "    " + entry.Key + " = " + entry.Value));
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
    }
}
