/*
 * Writes a DLK file: a small link file that stands for a DMS document (its unique id, XHDOC and
 * subject) and that the DMS client opens to show the document.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business
{
    using System;
    using System.IO;
    using System.Text;
    using Shared.Interfaces.DomainModel;

    public static class OiDlkFileWriter
    {
        public static void WriteDlkLink(IDmsDocument dmsDocument, string dlkFileName)
        {
            if (dmsDocument == null)
            {
                throw new ArgumentNullException(nameof(dmsDocument), "NO DMS-document given!");
            }
            if (string.IsNullOrEmpty(dlkFileName))
            {
                throw new ArgumentNullException(nameof(dlkFileName), "NO DLK-filename given!");
            }
            var content = new StringBuilder()
                .AppendLine("[DMS]")
                .AppendLine("Address=DMS:" + dmsDocument.UniqueDocId)
                .AppendLine("UniqueDocId=" + dmsDocument.UniqueDocId)
                .AppendLine("XhDoc=" + dmsDocument.XhDoc)
                .AppendLine("Subject=" + dmsDocument.Subject);
            File.WriteAllText(dlkFileName, content.ToString(), Encoding.UTF8);
        }
    }
}
