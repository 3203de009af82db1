// Stand-in for the DMSStammdatenUMarkt plug-in: what one master-data transfer covers.
using System;

namespace DMSStammdatenUMarkt.Interface
{
    public class DataTransferOptions
    {
        public bool GeschaeftspartnerEnabled { get; set; }

        public Guid GeschaeftspartnerGuid { get; set; }

        public int MandantNr { get; set; }

        public Guid MandantGuid { get; set; }
    }
}
