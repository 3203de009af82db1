/*
 * Supplies the fixed set of tracing operation codes for the token-resolution module of the shared
 * layer. Each public static readonly field is built once, before its first use, by the private
 * Create helper, which puts the same domain, layer, product and module onto a per-field number.
 * Callers only read the fields and never construct codes themselves. The four numbers run 1 to 4,
 * and none of them carries tags.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
  using System;
  using System.Diagnostics;

  using Torderel.Framework.Diagnostics.RealTimeTracing;

  #region Summary

  /// <summary>
  /// Module operation codes of module <c>ConfigDbTokenResolver</c>.
  /// </summary>
  #endregion
  public sealed class ConfigDbTokenResolverModule : SharedLayerComponent
  {
    /// <summary>
    /// Module.
    /// </summary>
    private const Module MODULE = Module.ConfigDbTokenResolver;

    /// <summary>
    /// Helper method to create an instance of an operation code for the current module.
    /// </summary>
    /// <param name="code">Operation code.</param>
    /// <param name="tags">Tags of operation code (optional).</param>
    /// <returns>Instance of <see cref="OPCode"/>.</returns>
    [DebuggerStepThrough]
    private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
    {
      // Only code and tags vary between calls, because domain, layer, product and the MODULE
      // constant are fixed. Within this class the number alone separates one operation code from
      // another, so a new field needs a number not yet used here, such as 5.
      return new OPCode(OPDomain.PeldeRel, (int)Layer.Shared, (int)Product.PeldeRelShared, (int)MODULE, code, tags);
    }

    /// <summary>
    /// Events:
    ///  - Code: 1
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode ResolveTokenizedText = Create(0x00000001, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 2
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode ResolveConfigDbToken = Create(0x00000002, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 3
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode ResolveComponentProgPath = Create(0x00000003, OPCodeTags.None);

    /// <summary>
    /// Events:
    ///  - Code: 4
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode GetComponentProgPath = Create(0x00000004, OPCodeTags.None);
  } // class
} // namespace
