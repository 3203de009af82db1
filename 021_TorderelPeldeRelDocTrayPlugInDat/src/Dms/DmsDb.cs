/*
 * The data set of the DMS database tables read directly (not through the data service): the
 * user table XSUSR_Schema.
 */
using System.Data;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class DmsDb : DataSet
    {
        public DmsDb()
        {
            this.DataSetName = "DmsDb";
            this.XSUSR_Schema = this.Tables.Add("XSUSR_Schema");
        }

        public DataTable XSUSR_Schema { get; private set; }
    }
}
