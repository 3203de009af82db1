/*
 * Holds a native Excel hyperlink object together with its link data, and releases the hyperlink's
 * COM reference on Dispose. The constructor refuses null. DisplayName, Address, ToolTipText,
 * Modified and WorkSheetName are plain stored values that are never read from the hyperlink or
 * written back to it, so whoever builds the adapter must fill them in.
 */
using System;
using System.Runtime.InteropServices;

#region netweaver

using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

#endregion

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    /// Adapter kapselt Excel-Hyperlink-Realisierung.
    /// </summary>
    internal sealed class DocumentLinkAdapter : AdapterBase, IOfficeDocumentLinkAdapter, IDisposable
    {
        #region Ctors

        /// <summary>
        /// Any non-null object is accepted; its type is not checked here.
        /// </summary>
        internal DocumentLinkAdapter(object hyperLink)
        {
            if (null == hyperLink)
            {
                throw new ArgumentNullException(@"hyperLink", @"NO native hyperlink given!");
            }
            NativeHyperLink = hyperLink;
        }

        #endregion Ctors

        #region IOfficeDocumentLinkAdapter

        /// <summary>
        /// Hyperlink-Verweis.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Adresse.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Sprechblase.
        /// </summary>
        public string ToolTipText { get; set; }

        /// <summary>
        /// Modifikations-Status.
        /// </summary>
        public bool Modified { get; set; }

        /// <summary>
        /// Dokumentverweis auf einem Worksheet-Objekt!
        /// </summary>
        public string WorkSheetName { get; set; }

        #endregion IOfficeDocumentLinkAdapter

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion Dispose

        #region Members

        /// <summary>
        /// Wrapper-Type-Referenz.
        /// </summary>
        internal object NativeHyperLink { get; private set; }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only COM objects are released, and a managed object passed in keeps its
                // reference. After the release the reference is cleared, so a second Dispose skips
                // this block.
                if (NativeHyperLink != null && Marshal.IsComObject(NativeHyperLink))
                {
                    Marshal.ReleaseComObject(NativeHyperLink);
                    NativeHyperLink = null;
                }
            }
        }

        #endregion Members
    }
}
