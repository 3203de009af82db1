/*
 * Declares the shell32 FindExecutable function for platform invoke with Unicode strings, plus
 * constants for its result codes and buffer size.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Utilities
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    internal static class NativeMethods
	{
        #region Constants

        internal const Int32 MAX_PATH = 260;

        internal const Int32 SE_ERR_FNF = 2;
        internal const Int32 SE_ERR_PNF = 3;
        internal const Int32 SE_ERR_ACCESSDENIED = 5;
        internal const Int32 SE_ERR_OOM = 8;
        internal const Int32 SE_ERR_NOASSOC = 31;
        /// <summary>
        /// FindExecutable reports success with a value greater than 32, so 33 is the smallest
        /// success result. Smaller values are error codes such as SE_ERR_FNF.
        /// </summary>
        internal const Int32 FirstSuccessValue = 33;

        #endregion

        #region P/Invoke methods

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr FindExecutable(String lpFile, String lpDirectory, [Out] StringBuilder lpResult);
        #endregion
    }
}
