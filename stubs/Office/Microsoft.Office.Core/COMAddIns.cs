// Stand-in for Office.Core (interop): the COM add-ins installed in the application besides the one
// the host loads itself; none are installed beside the stand-in host.
using System;

namespace Microsoft.Office.Core
{
    public class COMAddIns
    {
        public int Count { get { return 0; } }

        public object this[object index]
        {
            get { throw new ArgumentException("No COM add-in " + index + " is installed.", "index"); }
        }
    }
}
