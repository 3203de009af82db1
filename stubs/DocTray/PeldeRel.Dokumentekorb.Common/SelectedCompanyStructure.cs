// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Common): the company and branch the
// user chose in the tray, kept in the root state under
// "PeldeRel.Dokumentekorb.State.DocTrayGlobals.StateSelectedCompanyBranch".
using System;

namespace PeldeRel.Dokumentekorb.Common
{
    public class SelectedCompanyStructure
    {
        public Guid Company { get; set; }

        public Guid Branch { get; set; }
    }
}
