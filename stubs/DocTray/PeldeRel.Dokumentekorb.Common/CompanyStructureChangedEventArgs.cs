// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Common): the company and branch the
// user chose in the tray, published with the event "...DocTrayGlobals.EventKey.CompanyOrBranchChanged".
using System;

namespace PeldeRel.Dokumentekorb.Common
{
    public class CompanyStructureChangedEventArgs : EventArgs
    {
        public CompanyStructureChangedEventArgs(SelectedCompanyStructure companyStructure)
        {
            CompanyStructure = companyStructure;
        }

        public SelectedCompanyStructure CompanyStructure { get; private set; }
    }
}
