/*
 * Lists the tracing operation codes for the legacy archive module: one static readonly field for a
 * constructor event and one for each m_str-prefixed name. Numbers run without gaps from 1 to 63,
 * written in hex from 0x00000001 to 0x0000003F. The decimal value in each field's summary matches
 * its hex argument, for example 0x2A is 42 for m_strMANDANT_KATEGORIE. Every field goes through
 * the private Create helper with no tags, so all 63 share the same domain, layer, product and
 * module and differ only by number. LegacyArchivModule2 uses Module.LegacyArchiv2 and restarts at
 * 1, so the two classes reuse numbers without sharing a module value.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
  using System;
  using System.Diagnostics;
  using Torderel.Framework.Diagnostics.RealTimeTracing;

  #region Summary

  /// <summary>
  /// Module operation codes of module <c>LegacyArchiv</c>.
  /// </summary>
  #endregion
  public sealed class LegacyArchivModule : SharedLayerComponent
  {
    /// <summary>
    /// Module.
    /// </summary>
    private const Module MODULE = Module.LegacyArchiv;

    /// <summary>
    /// Helper method to create an instance of an operation code for the current module.
    /// </summary>
    /// <param name="code">Operation code.</param>
    /// <param name="tags">Tags of operation code (optional).</param>
    /// <returns>Instance of <see cref="OPCode"/>.</returns>
    [DebuggerStepThrough]
    private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
    {
      // The code argument is an int, and the largest value here is 0x3F, so the next free number
      // is 64 (0x00000040). Because all fields pass OPCodeTags.None explicitly, the optional
      // default never takes effect in this class. Static readonly initialisers run in the order
      // they appear, but Create reads only the compile-time MODULE constant and its own arguments,
      // so reordering fields does not change the codes they receive. What matters is that each
      // number stays unique, because changing one alters the operation code built for that field.
      return new OPCode(OPDomain.PeldeRel, (int)Layer.Shared, (int)Product.PeldeRelShared, (int)MODULE, code, tags);
    }

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 1
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode CI_ARCHIVConstructor = Create(0x00000001, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 2
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strTableName = Create(0x00000002, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 3
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strXHDOC = Create(0x00000003, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 4
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strXXUSER = Create(0x00000004, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 5
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strXXLEVEL = Create(0x00000005, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 6
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strXXFLAGS = Create(0x00000006, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 7
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strALTDOKUMENT_CHECK = Create(0x00000007, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 8
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strARP_BEREICH_BEZ = Create(0x00000008, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 9
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strARP_FACH_BEZ = Create(0x00000009, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 10
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strARP_ORDNER_BEZ = Create(0x0000000A, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 11
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strARP_REGISTER_BEZ = Create(0x0000000B, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 12
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strAUFTRAG_AJ_NR = Create(0x0000000C, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 13
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strAUFTRAG_BEZ = Create(0x0000000D, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 14
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strAUFTRAG_VERANTW = Create(0x0000000E, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 15
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strAUSWERTUNG_BEZ = Create(0x0000000F, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 16
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strAUSWERTUNG_NR = Create(0x00000010, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 17
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strAUTOR_BEZ = Create(0x00000011, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 18
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strBEMERKUNG = Create(0x00000012, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 19
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strBEST_PRACTICE = Create(0x00000013, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 20
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strBETREFF = Create(0x00000014, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 21
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strTORDEREL_ANWENDUNG = Create(0x00000015, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 22
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strDOKU_DATUM = Create(0x00000016, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 23
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strDOKU_NR = Create(0x00000017, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 24
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strDOKU_STATUS = Create(0x00000018, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 25
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strERLEDIGUNG_BEZ = Create(0x00000019, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 26
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strERSTELL_DATUM = Create(0x0000001A, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 27
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strERSTELL_ZEIT = Create(0x0000001B, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 28
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strERSTELLER_BEZ = Create(0x0000001C, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 29
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strFRIST_CHECK = Create(0x0000001D, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 30
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strFRIST_DATUM = Create(0x0000001E, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 31
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strHANDAKTE_CHECK = Create(0x0000001F, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 32
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strIMPORT_FILES = Create(0x00000020, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 33
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strKENNTNIS_BEZ = Create(0x00000021, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 34
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strKZL_KST_BEZ = Create(0x00000022, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 35
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strKZL_NL_BEZ = Create(0x00000023, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 36
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strKZL_SACHGEBIET_BEZ = Create(0x00000024, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 37
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strKZL_UNTERNEHMEN_BEZ = Create(0x00000025, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 38
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strKRANKENKASSE_BEZ = Create(0x00000026, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 39
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strMANDANT_BEZ = Create(0x00000027, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 40
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strMANDANT_GRUPPE = Create(0x00000028, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 41
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strMANDANT_ID = Create(0x00000029, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 42
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strMANDANT_KATEGORIE = Create(0x0000002A, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 43
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strMANDANT_NR = Create(0x0000002B, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 44
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strOBJEKT_01_BEZ = Create(0x0000002C, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 45
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strOBJEKT_01_ID = Create(0x0000002D, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 46
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strOBJEKT_02_BEZ = Create(0x0000002E, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 47
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strOBJEKT_02_ID = Create(0x0000002F, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 48
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strOBJEKT_03_BEZ = Create(0x00000030, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 49
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strOBJEKT_03_ID = Create(0x00000031, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 50
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strPA_ART_BEZ = Create(0x00000032, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 51
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strPA_CHECK = Create(0x00000033, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 52
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strPA_DATUM = Create(0x00000034, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 53
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strPA_DOKUART_BEZ = Create(0x00000035, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 54
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strPA_EMPFAENGER_BEZ = Create(0x00000036, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 55
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strPA_FUB_CALL = Create(0x00000037, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 56
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strPA_FUB_CALLED = Create(0x00000038, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 57
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strPE_ABSENDER_BEZ = Create(0x00000039, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 58
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strPE_ART_BEZ = Create(0x0000003A, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 59
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strPE_CHECK = Create(0x0000003B, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 60
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strPE_DATUM = Create(0x0000003C, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 61
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strPE_DOKUART_BEZ = Create(0x0000003D, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 62
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strPE_FUB_CALL = Create(0x0000003E, OPCodeTags.None);

    #region Summary

    /// <summary>
    /// Events:
    ///  - Code: 63
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    #endregion
    public static readonly OPCode m_strPE_FUB_CALLED = Create(0x0000003F, OPCodeTags.None);
  } // class
} // namespace
