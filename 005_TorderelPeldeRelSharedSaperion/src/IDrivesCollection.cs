/*
 * Drive list with typed Item and GetEnumerator; Add takes a SCSI id and a parameter string.
 */
using System.Collections;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IDrivesCollection : ISaperionServerCollection, IEnumerable
    {
        IDrive Add(string scsiId, string parm);
        new IDrive Item(int index);
        new DrivesEnumerator GetEnumerator();
    }
}
