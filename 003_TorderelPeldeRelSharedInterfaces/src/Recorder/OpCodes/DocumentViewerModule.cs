/*
 * Holds the tracing operation codes for the document viewer module, numbered 1 to 5 in this order:
 * showing a document, closing the viewer, checking whether it has started, checking that the
 * orchestration service is available, and requesting a document to be shown. Each is a static
 * readonly instance created once through the private Create helper and shared by every caller that
 * reads it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
  using System;
  using System.Diagnostics;

  using Torderel.Framework.Diagnostics.RealTimeTracing;

  #region Summary

  /// <summary>
  /// Module operation codes of module <c>DocumentViewer</c>.
  /// </summary>
  #endregion
  public sealed class DocumentViewerModule : SharedLayerComponent
  {
    /// <summary>
    /// Module.
    /// </summary>
    private const Module MODULE = Module.DocumentViewer;

    /// <summary>
    /// Helper method to create an instance of an operation code for the current module.
    /// </summary>
    /// <param name="code">Operation code.</param>
    /// <param name="tags">Tags of operation code (optional).</param>
    /// <returns>Instance of <see cref="OPCode"/>.</returns>
    [DebuggerStepThrough]
    private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
    {
      // DebuggerStepThrough makes the debugger step over this helper while the field initialisers
      // run. The tags argument defaults to None, and every field in this class also passes None
      // explicitly, so no viewer code is tagged.
      return new OPCode(OPDomain.PeldeRel, (int)Layer.Shared, (int)Product.PeldeRelShared, (int)MODULE, code, tags);
    }

    /// <summary>
    /// Events:
    ///  - Code: 1
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode ShowDocument = Create(0x00000001, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 2
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode CloseViewer = Create(0x00000002, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 3
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode IsViewerStarted = Create(0x00000003, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 4
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode OrchestrationServiceAvailable = Create(0x00000004, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 5
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode RequestShowDocument = Create(0x00000005, OPCodeTags.None);
  } // class
} // namespace
