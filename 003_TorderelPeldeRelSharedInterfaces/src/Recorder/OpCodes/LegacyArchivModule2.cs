/*
 * Continues the legacy archive tracing codes under its own module, LegacyArchiv2, with 29 static
 * readonly fields numbered 1 to 29 (0x01 to 0x1D). Most fields carry m_str-prefixed names, and the
 * last, Clear, takes 29. Because the module value differs from LegacyArchivModule's, number 1 here
 * (m_strPERSONAL_NAME) and number 1 there (CI_ARCHIVConstructor) are built from different module
 * arguments. All codes are made once by the private Create helper and carry no tags.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
  using System;
  using System.Diagnostics;
  using Torderel.Framework.Diagnostics.RealTimeTracing;

  #region Summary

  /// <summary>
  /// Module operation codes of module <c>LegacyArchiv2</c>.
  /// </summary>
  #endregion
  public sealed class LegacyArchivModule2 : SharedLayerComponent
  {
    /// <summary>
    /// Module.
    /// </summary>
    private const Module MODULE = Module.LegacyArchiv2;

    /// <summary>
    /// Helper method to create an instance of an operation code for the current module.
    /// </summary>
    /// <param name="code">Operation code.</param>
    /// <param name="tags">Tags of operation code (optional).</param>
    /// <returns>Instance of <see cref="OPCode"/>.</returns>
    [DebuggerStepThrough]
    private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
    {
      // This is the same construction as in every other shared-layer module: fixed domain, layer
      // and product, the LegacyArchiv2 module constant as an int, then the field's number and
      // tags. A new entry here would take 30 (0x1E). The helper performs no duplicate check, so
      // uniqueness of numbers within this class rests on the field list itself.
      return new OPCode(OPDomain.PeldeRel, (int)Layer.Shared, (int)Product.PeldeRelShared, (int)MODULE, code, tags);
    }

    /// <summary>
    /// Events:
    ///  - Code: 1
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strPERSONAL_NAME = Create(0x00000001, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 2
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strPERSONAL_NR = Create(0x00000002, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 3
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strPRIVAT_CHECK = Create(0x00000003, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 4
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strRA_AKTEN_NR = Create(0x00000004, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 5
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strRA_AZ = Create(0x00000005, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 6
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strRA_REFERAT = Create(0x00000006, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 7
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strRA_ROLLE = Create(0x00000007, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 8
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strRA_RUBRUM = Create(0x00000008, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 9
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strREADONLY_CHECK = Create(0x00000009, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 10
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strSYSACLLIST = Create(0x0000000A, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 11
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strSYSDOCFLOWDATA = Create(0x0000000B, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 12
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strSYSMODIFYUSER = Create(0x0000000C, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 13
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strSYSOUTLINERDATA = Create(0x0000000D, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 14
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strSYSTIMESTAMP = Create(0x0000000E, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 15
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strVJ = Create(0x0000000F, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 16
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strVM = Create(0x00000010, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 17
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strVOLLTEXT = Create(0x00000011, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 18
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strWV_CHECK = Create(0x00000012, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 19
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strWV_DATUM = Create(0x00000013, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 20
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strZDATEV = Create(0x00000014, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 21
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strUNTERSCHRIFT_BEZ = Create(0x00000015, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 22
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strAUFTRAG_STATUS = Create(0x00000016, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 23
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strWI_ID = Create(0x00000017, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 24
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strWI_BEZ = Create(0x00000018, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 25
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strFileFullName = Create(0x00000019, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 26
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strFileName = Create(0x0000001A, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 27
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strPE_MITARBEITER_NR = Create(0x0000001B, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 28
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode m_strUNIQUE_DOK_ID = Create(0x0000001C, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 29
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode Clear = Create(0x0000001D, OPCodeTags.None);
  } // class
} // namespace
