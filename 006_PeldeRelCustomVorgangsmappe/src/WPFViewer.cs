/*
 * Loads one local file, or every file of a folder given as a path ending in "*.*", into a document
 * viewer control. ShowFile expands the path into a file list and gets each file's MIME type from
 * the Windows registry with GetMimeType. MimeToFileType maps that type to a viewer FileType
 * through the fixed dictionary, and the controls manager creates a document from each
 * FileDefinition. The collected documents become the control's list, and the first one is made
 * active; an empty result throws.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using Torderel.DocumentViewer.Contracts;
using Torderel.DocumentViewer.Contracts.Enums;
using Torderel.DocumentViewer.Contracts.Interfaces;
using Torderel.DocumentViewer.Interface;
using Microsoft.Win32;


namespace PeldeRel.Custom.Vorgangsmappe
{
  /// <summary>
  /// WPF-Viewer for viewing single/multiple files based on DocumentViewer in TabPage
  /// </summary>
  internal class WPFViewer
  {
    /// <summary>
    /// Only the static members are used; the protected constructor keeps the class from being
    /// created outside derived types.
    /// </summary>
    protected WPFViewer()
    {
    }

    /// <summary>
    /// Shwow File(s) - single file or multiple files via directory
    /// </summary>
    /// <param name="controlsManager"></param>
    /// <param name="docUserControl"></param>
    /// <param name="strFile"></param>
    public static void ShowFile(IControlsManager controlsManager, IDocumentViewerUC docUserControl, string strFile)
    {
      ObservableCollection<IDocument> lstDocs = new ObservableCollection<IDocument>();
      List<FileDefinition> lstFileDefs = new List<FileDefinition>();
      List<string> lstFiles = new List<string>();

      if (strFile.EndsWith("*.*"))
      {
        // Cutting 4 characters also removes the separator before the wildcard, so "C:\Scans\*.*"
        // becomes "C:\Scans"; GetFiles then reads only files directly in that folder, not
        // subfolders.
        strFile = strFile.Substring(0, strFile.Length - 4);
        DirectoryInfo di = new DirectoryInfo(strFile);
        FileInfo[] fi;
        fi = di.GetFiles();

        foreach (FileInfo finfo in fi)
        {
          lstFiles.Add(finfo.FullName);
        }
      }
      else
      {
        lstFiles.Add(strFile);
      }

      foreach (string sFile in lstFiles)
      {
        string sMimeType = GetMimeType(sFile);
        FileType fileType = MimeToFileType(sMimeType);
        // new Uri needs an absolute path; a relative one throws UriFormatException.
        FileDefinition fileDef = new FileDefinition
                                 {
                                   FileSourceType = FileSourceType.Local,
                                   FileUrl = new Uri(sFile),
                                   FileType = fileType
                                 };
        lstFileDefs.Add(fileDef);
        IDocument document = controlsManager.createDocument(fileDef);
        lstDocs.Add(document);
        // The same collection is assigned on every pass, so the control always holds all documents
        // created so far.
        docUserControl.Documents = lstDocs;
      }

      // An empty folder yields no documents; the active document is cleared before the exception,
      // so no earlier document stays active.
      if (lstDocs.Count > 0)
      {
        docUserControl.ActiveDocument = lstDocs[0];
      }
      else
      {
        docUserControl.ActiveDocument = null;
        throw new Exception("No documents could be loaded and added to the viewer");
      }
    }

    /// <summary>
    /// Maps mime-types to their <see cref="FileType"/>
    /// </summary>
    /// <remarks>
    /// Some mime-types are duplicates. Nevertheless we need them from a technical point of view
    /// </remarks>
    private static readonly Dictionary<String, FileType> MimeTypeDictionary
      = new Dictionary<String, FileType>
          {
            {"application/pdf", FileType.PDF},
            {"image/jpeg", FileType.JPG},
            {"image/png", FileType.PNG},
            {"image/bmp", FileType.BMP},
            {"image/gif", FileType.GIF},
            {"image/tiff", FileType.TIFF},
            {"application/msword", FileType.Doc},
            {"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", FileType.Xlsx},
            {"application/vnd.ms-excel", FileType.Xls},
            {"application/vnd.ms-powerpoint", FileType.Ppt},
            {"application/vnd.openxmlformats-officedocument.presentationml.presentation", FileType.Pptx}
          };

    /// <summary>
    /// Returns the MIME type for the specified file by reading from the registry
    /// </summary>
    /// <param name="fileName">The path to the file for which you want to get the MIME type</param>
    /// <returns>The MIME Type</returns>
    public static string GetMimeType(string fileName)
    {
      // Returned when the extension has no registry key or that key has no Content Type value.
      string result = "application/unknown";
      // Registry keys are named by the dotted extension, so "Report.PDF" is looked up as ".pdf".
      string extension = (Path.GetExtension(fileName) ?? string.Empty).ToLower();

      // Opens HKEY_CLASSES_ROOT\<extension> read-only; the result is null when the key does not
      // exist, which the null-conditional check below handles.
      using (RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(extension))
      {

      //get the content type value from the registry
      if (regKey?.GetValue("Content Type") != null)
      {        
        result = regKey.GetValue("Content Type").ToString();
      }
      }

      return result;
    }

    /// <summary>
    /// Gets the corresponding <see cref="FileType"/> of a mime-type
    /// </summary>
    public static FileType MimeToFileType(string mimeType)
    {
      // Types not in the dictionary, among them the fallback "application/unknown", and null all
      // map to FileType.Unknown.
      if (mimeType != null && MimeTypeDictionary.ContainsKey(mimeType))
      {
        return MimeTypeDictionary[mimeType];
      }
      return FileType.Unknown;
    }
  }
}
