/*
 * A link to a DMS document as it is inserted into an Office document; for Outlook also the file
 * that is attached in its place.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business
{
    public class OiDocumentLinkInfo
    {
        public string DisplayName { get; set; }

        public string Address { get; set; }

        public string ToolTipText { get; set; }

        public override string ToString()
        {
            return string.Format("{0} | {1}", DisplayName, Address);
        }
    }

    public class OiOutlookDocumentLinkInfo : OiDocumentLinkInfo
    {
        public string FullFileName { get; set; }

        public override string ToString()
        {
            return string.Format("{0} | {1}", base.ToString(), FullFileName);
        }
    }
}
