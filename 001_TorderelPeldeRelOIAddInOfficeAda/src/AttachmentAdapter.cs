/*
 * Wraps one Outlook attachment: it reads the attachment's names and saves it into an existing
 * folder, tracing each save. The native object is set through NativeAttachment, and every property
 * and SaveAsFile first check it for null, so an adapter with no attachment answers null and saves
 * nothing. After SaveAsFile succeeds, FullFileName holds the path actually written, which can
 * differ from the folder joined with FileName. Dispose hands the attachment to Nar from
 * AdapterBase and then drops the reference.
 */
using System;
using System.Globalization;
using System.IO;
using Outlook = Microsoft.Office.Interop.Outlook;

#region netweaver

using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

#endregion

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    /// Wrapper-Realisierung der nativen-Anlage.
    /// </summary>
    internal sealed class AttachmentAdapter : AdapterBase, IOfficeAttachmentAdapter, IDisposable
    {
        #region IOfficeAttachmentAdapter

        /// <summary>
        /// Steht für die native-Anlage.
        /// </summary>
        public object NativeAttachment 
        { 
            get { return Attachment; } 
            // The as cast turns any object that is not an Outlook attachment into null instead of
            // throwing, which leaves the adapter empty.
            set { Attachment = value as Outlook.Attachment; } 
        }

        /// <summary>
        /// Steht für den Anzeigenamen.
        /// </summary>
        public string DisplayName
        {
            get
            {
                string r = null;
                if (null != Attachment)
                {
                    r = Attachment.DisplayName;
                }
                return r;
            }
        }

        /// <summary>
        /// Dateiname.
        /// </summary>
        public string FileName
        {
            get
            {
                string r = null;
                if (null != Attachment)
                {
                    // OLE attachments report the fixed text <unbekannt> instead of
                    // Attachment.FileName.
                    r = (Attachment.Type == Outlook.OlAttachmentType.olOLE) 
                            ? @"<unbekannt>"
                            : Attachment.FileName;
                }
                return r;
            }
        }

        /// <summary>
        /// Pfadname.
        /// </summary>
        public string PathName
        {
            get
            {
                string r = null;
                if (null != Attachment)
                {
                    r = Attachment.PathName;
                }
                return r;
            }
        }

        /// <summary>
        /// Voller Dateiname der Anlage, nachdem sie mit SaveAsFile gespeichert wurde.
        /// </summary>
        public string FullFileName { get; set; }

        /// <summary>
        /// Speichert diese Anlage unter dem Namen [pathName]\[fileName].
        /// </summary>
        /// <param name="pathName">Verzeichnis, in dem die Anlage gespeichert wird.</param>
        public void SaveAsFile(string pathName)
        {
            // Both checks run before the trace scope opens, so an empty path or a folder that does
            // not exist throws without being traced.
            if (string.IsNullOrEmpty(pathName))
            {
                throw new ArgumentNullException(@"pathName", @"NO path-name given to save attachment!");
            }

            if (!Directory.Exists(pathName))
            {
                throw new ArgumentException(string.Format(@"path {0} does NOT EXIST!", pathName));
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.OfficeAdapters, OpCodes.OutlookAdaptersModule.AttachmentSaveAs, pathName))
            {
                if (Attachment != null)
                {
                    // OLE attachments get a random name from Path.GetRandomFileName, because the
                    // <unbekannt> text from FileName contains characters that Windows does not
                    // allow in file names.
                    var objSaveName = (Attachment.Type == Outlook.OlAttachmentType.olOLE) ? Path.GetRandomFileName() : FileName;
                    scope.RecordInformation(string.Format(CultureInfo.InvariantCulture, @"filename-part = {0}", objSaveName));
                    
                    var objFullName = Path.Combine(pathName, objSaveName);
                    scope.RecordInformation(string.Format(CultureInfo.InvariantCulture, @"fullName = {0}", objFullName));

                    // Longer paths are cut to their first 250 characters and the upper-cased
                    // extension is appended. For example, a 262-character path ending in .pdf
                    // becomes 250 characters plus .PDF, 254 in total.
                    if (objFullName.Length > 250) // < 254
                    {
                        var fileExt = Path.GetExtension(objFullName).ToUpper();
                        objFullName = objFullName.Remove(250) + fileExt;

                        scope.RecordInformation(@"fullname for SaveAs was REDUCED in a length of 254 char!");
                    }

                    Attachment.SaveAsFile(objFullName);
                    scope.RecordInformation(string.Format(CultureInfo.InvariantCulture, @"attachment {0} SAVED!", DisplayName));
                    // This is set only after Attachment.SaveAsFile returns, so if the save throws,
                    // the previous value stays.
                    FullFileName = objFullName;
                }
                else
                {
                    scope.RecordInformation(@"NO native attachment -> nothing saved!");
                }
            }
        }

        #endregion IOfficeAttachmentAdapter

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion Dispose

        #region Members

        private Outlook.Attachment Attachment { get; set; }

        /// <summary>
        /// Attachment is null afterwards, so a second Dispose does nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing && (null != Attachment))
            {
                Nar(Attachment);
                Attachment = null;
            } // avoid potential death-locks
        }

        #endregion Members
    }
}
