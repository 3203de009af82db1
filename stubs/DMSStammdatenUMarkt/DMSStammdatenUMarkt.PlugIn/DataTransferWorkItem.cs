// Stand-in for the DMSStammdatenUMarkt plug-in: the transfer of one business partner of the accounting
// into the DMS. The partner is the accounting's record with the partner's Guid and the company's Guid
// in the data service's folder (Torderel.Sdd.Contract.Browse.6.1/GeschaeftspartnerKunde.xml or
// GeschaeftspartnerLieferant.xml); it is added, under the DMS company number, to the DMS's business
// partners that the data service serves (PeldeRel.Contract.1.0/BusinessPartner.xml), unless it is there.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DMSStammdatenUMarkt.Interface;
using Torderel.Framework.WorkItemModel;
using Torderel.Sdd.Data.ClientInterfaces;

namespace DMSStammdatenUMarkt.PlugIn
{
    public class DataTransferWorkItem : WorkItem, IDataTransferWorkItem
    {
        private static readonly XNamespace Dms = "http://xml.torderel.de/Dms/v01";

        public DataTransferResult RunDataTransfer(DataTransferOptions options)
        {
            var folder = (Services.Get<IDataObjectCollectionAccess>() as DataFolder ?? new DataFolder()).Folder;
            var partner = new[] { "GeschaeftspartnerKunde", "GeschaeftspartnerLieferant" }
                .Select(element => Path.Combine(folder, "Torderel.Sdd.Contract.Browse.6.1", element + ".xml"))
                .Where(File.Exists)
                .SelectMany(file => XDocument.Load(file).Root.Descendants().Where(e => e.Attribute("ID") != null))
                .FirstOrDefault(e => Guid.Parse((string)e.Attribute("ID")) == options.GeschaeftspartnerGuid
                                     && Guid.Parse((string)e.Attribute("Firma")) == options.MandantGuid);
            if (!options.GeschaeftspartnerEnabled || partner == null)
                return new DataTransferResult { ResultCode = ResultCode.Error };

            var number = (string)partner.Elements().First(e => e.Name.LocalName == "Nummer");
            var company = options.MandantNr.ToString();
            var file = Path.Combine(folder, "PeldeRel.Contract.1.0", "BusinessPartner.xml");
            var document = File.Exists(file) ? XDocument.Load(file) : new XDocument(new XElement(Dms + "Dms", new XElement(Dms + "BusinessPartner")));
            var records = document.Root.Element(Dms + "BusinessPartner");
            if (!records.Elements().Any(e => (string)e.Attribute("MandantNr") == company && (string)e.Attribute("Number") == number))
            {
                var id = records.Elements().Select(e => (int)e.Attribute("ID")).DefaultIfEmpty(0).Max() + 1;
                records.Add(new XElement(Dms + "BusinessPartner",
                    new XAttribute("ID", id), new XAttribute("Number", number), new XAttribute("VariantNumber", number),
                    new XAttribute("Description", (string)partner.Elements().FirstOrDefault(e => e.Name.LocalName == "Name") ?? string.Empty),
                    new XAttribute("MandantNr", company), new XAttribute("Satzart", partner.Name.LocalName == "GeschaeftspartnerKunde" ? "D" : "K")));
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                document.Save(file);
            }
            return new DataTransferResult { ResultCode = ResultCode.Ok };
        }
    }
}
