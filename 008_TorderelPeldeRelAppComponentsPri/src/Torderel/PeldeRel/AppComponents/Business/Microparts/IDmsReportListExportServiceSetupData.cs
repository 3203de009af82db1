/*
 * Read-only settings for exporting a report list: file name and timestamp format, CSV or HTML
 * output with its style template, folder selection, and what to open afterwards.
 */
using System;

namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
 public interface IDmsReportListExportServiceSetupData
 {
  string Version { get; }
  bool OpenAfterExport { get; }
  bool ExportToCsv { get; }
  bool UseDmsIniPath { get; }
  bool SkipFolderBrowser { get; }
  string BaseFilename { get; }
  string TimestampFormat { get; }
  bool HtmlAutoOpen { get; }
  bool HtmlUseStyleTemplate { get; }
  string HtmlStyleTemplate { get; }
 }
}
