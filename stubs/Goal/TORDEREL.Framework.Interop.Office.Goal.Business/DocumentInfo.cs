// Stand-in for the Goal framework: a merged letter of a mass letter.
using TORDEREL.Framework.Interop.Office.Goal.Common;

namespace TORDEREL.Framework.Interop.Office.Goal.Business
{
    public class DocumentInfo : IDocumentInfo
    {
        public DocumentInfo(string fullname, string templateFullname, MetaData metaData)
        {
            Fullname = fullname;
            TemplateFullname = templateFullname;
            MetaData = metaData;
        }

        public IMetaData MetaData { get; private set; }

        public string Fullname { get; set; }

        public string TemplateFullname { get; private set; }
    }
}
