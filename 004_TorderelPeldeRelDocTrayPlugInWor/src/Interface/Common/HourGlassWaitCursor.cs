/*
 * Switches the application's wait (hour-glass) cursor on and off around long runs.
 */
using System.Windows.Forms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Common
{
    public static class HourGlassWaitCursor
    {
        public static bool Enabled
        {
            get { return Application.UseWaitCursor; }
            set
            {
                Application.UseWaitCursor = value;
                Cursor.Current = value ? Cursors.WaitCursor : Cursors.Default;
            }
        }
    }
}
