/*
 * Defines the tracing operation codes for the context-container module of the shared layer, each
 * built once as a static readonly instance through the private Create helper. The codes come in
 * two pairs: 1 and 2 for serialising and deserialising, then 10 and 11 (hex 0x0A and 0x0B) for the
 * service variants. Numbers 3 through 9 are left unassigned in this module.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
  using System;
  using System.Diagnostics;

  using Torderel.Framework.Diagnostics.RealTimeTracing;

  #region Summary

  /// <summary>
  /// Module operation codes of module <c>ContextContainer</c>.
  /// </summary>
  #endregion
  public sealed class ContextContainerModule : SharedLayerComponent
  {
    /// <summary>
    /// Module.
    /// </summary>
    private const Module MODULE = Module.ContextContainer;

    /// <summary>
    /// Helper method to create an instance of an operation code for the current module.
    /// </summary>
    /// <param name="code">Operation code.</param>
    /// <param name="tags">Tags of operation code (optional).</param>
    /// <returns>Instance of <see cref="OPCode"/>.</returns>
    [DebuggerStepThrough]
    private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
    {
      // The enum values for layer, product and module are passed as integers. Because this MODULE
      // differs from the token resolver's, Serialize here and ResolveTokenizedText there can both
      // use number 1 and still be built from different module values.
      return new OPCode(OPDomain.PeldeRel, (int)Layer.Shared, (int)Product.PeldeRelShared, (int)MODULE, code, tags);
    }

    /// <summary>
    /// Events:
    ///  - Code: 1
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode Serialize = Create(0x00000001, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 2
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode Deserialize = Create(0x00000002, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 10
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode ServiceSerialize = Create(0x0000000A, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 11
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode ServiceDeserialize = Create(0x0000000B, OPCodeTags.None);
  } // class
} // namespace
