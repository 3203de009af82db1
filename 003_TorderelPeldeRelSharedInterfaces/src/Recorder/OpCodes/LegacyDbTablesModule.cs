/*
 * Defines the tracing operation codes for the legacy database tables module as eleven static
 * readonly fields numbered 1 to 11 (0x01 to 0x0B). They cover a constructor event, m_objBasicTools
 * and Missing, and lookups of table names, table fields, field values and archive numbers. They
 * also cover entry and update operations such as AddEntriesToDDC, ReorgDokuNr and
 * UpdateN_ARP_ORDNER. Each is created once by the private Create helper with no tags and reused by
 * every caller.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
  using System;
  using System.Diagnostics;
  using Torderel.Framework.Diagnostics.RealTimeTracing;

  #region Summary

  /// <summary>
  /// Module operation codes of module <c>LegacyDbTables</c>.
  /// </summary>
  #endregion
  public sealed class LegacyDbTablesModule : SharedLayerComponent
  {
    /// <summary>
    /// Module.
    /// </summary>
    private const Module MODULE = Module.LegacyDbTables;

    /// <summary>
    /// Helper method to create an instance of an operation code for the current module.
    /// </summary>
    /// <param name="code">Operation code.</param>
    /// <param name="tags">Tags of operation code (optional).</param>
    /// <returns>Instance of <see cref="OPCode"/>.</returns>
    [DebuggerStepThrough]
    private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
    {
      // Only the code and tags change from field to field. The LegacyDbTables module constant is
      // what keeps CDbTablesConstructor (code 1) apart from the code-1 fields of the archive
      // modules. The next unused number in this class is 12, written 0x0000000C to match the
      // eight-digit hex style of the others.
      return new OPCode(OPDomain.PeldeRel, (int)Layer.Shared, (int)Product.PeldeRelShared, (int)MODULE, code, tags);
    }

    /// <summary>
    /// Events:
    ///  - Code: 1
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode CDbTablesConstructor = Create(0x00000001, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 2
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_objBasicTools = Create(0x00000002, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 3
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode Missing = Create(0x00000003, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 4
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode GetTableNames = Create(0x00000004, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 5
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode GetTableFields = Create(0x00000005, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 6
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode GetFieldValues = Create(0x00000006, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 7
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode AddEntriesToDDC = Create(0x00000007, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 8
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode ReorgDokuNr = Create(0x00000008, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 9
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode UpdateEntryToDDC = Create(0x00000009, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 10
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode UpdateN_ARP_ORDNER = Create(0x0000000A, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 11
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode GetArchiveNumbers = Create(0x0000000B, OPCodeTags.None);
  } // class
} // namespace
