using System.Collections.Generic;
using System.IO;
using System.Linq;
using PeldeRel.Dokumentekorb.Host;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.Windows.Forms;
using Xunit;
namespace Enterprise.Tests.P004
{
    public class ZzProbeH004d
    {
        [Fact]
        public void Probe()
        {
            var file = Path.Combine(Path.GetTempPath(), "h004d-probe.pdf");
            File.WriteAllText(file, "%PDF-1.4");
            using (var host = new TrayHost())
            using (var workspace = new DeckWorkspace())
            {
                var listener = new MessageListener();
                var provider = host.ShowIndexMask("CompanyMaskProvider", workspace, listener);
                var document = host.OpenDocument(file);
                provider.ShowIndex(document);
                var p = (Torderel.PeldeRel.DocTrayPlugIn.Presentation.ICompanyMaskPresentation)((Torderel.Framework.WorkItemModel.WorkItem)provider).State["PeldeRel.Dokumentekorb.Presentation.StateKey.CompanyMaskPresentation"];
                var archived = provider.Archive(new List<ITrayDocument> { document });
                Assert.True(false, "companies=" + p.Companies.Count + " archived=" + archived.Count + " messages=" + string.Join("|", listener.Messages.Cast<object>().Select(m => ((Torderel.Framework.Messages.IMessageObject)m).Identification + ":" + ((Torderel.Framework.Messages.IMessageObject)m).FormattedText)));
            }
        }
    }
}
