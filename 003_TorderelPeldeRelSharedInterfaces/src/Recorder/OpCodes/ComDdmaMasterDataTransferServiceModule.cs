/*
 * Provides the tracing operation codes for the master-data transfer service module, one readonly
 * instance per traced call. Numbers 1 to 3 are for the client, order and case-file lookups, and 4
 * is for obtaining the service itself. All four are created by the private Create helper when the
 * class is initialised, and none carries tags.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
  using System;
  using System.Diagnostics;
  using Torderel.Framework.Diagnostics.RealTimeTracing;

  #region Summary

  /// <summary>
  /// Module operation codes of module <c>CDdmaMasterDataTransferService</c>.
  /// </summary>
  #endregion
  public sealed class ComDdmaMasterDataTransferServiceModule : SharedLayerComponent
  {
    /// <summary>
    /// Module.
    /// </summary>
    private const Module MODULE = Module.ComDdmaMasterDataTransferService;

    /// <summary>
    /// Helper method to create an instance of an operation code for the current module.
    /// </summary>
    /// <param name="code">Operation code.</param>
    /// <param name="tags">Tags of operation code (optional).</param>
    /// <returns>Instance of <see cref="OPCode"/>.</returns>
    [DebuggerStepThrough]
    private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
    {
      // Every value passed here except code and tags is the same for all fields. The module comes
      // from the Module.ComDdmaMasterDataTransferService constant, and that value is what sets
      // these codes apart from the same numbers 1 to 4 in other modules.
      return new OPCode(OPDomain.PeldeRel, (int)Layer.Shared, (int)Product.PeldeRelShared, (int)MODULE, code, tags);
    }

    /// <summary>
    /// Events:
    ///  - Code: 1
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode GetClient = Create(0x00000001, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 2
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode GetOrder = Create(0x00000002, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 3
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode GetCaseFile = Create(0x00000003, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 4
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode GetDdmaMasterDataTransferService = Create(0x00000004, OPCodeTags.None);
  } // class
} // namespace
