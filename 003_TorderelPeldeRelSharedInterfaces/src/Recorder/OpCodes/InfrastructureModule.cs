/*
 * Declares the single tracing operation code of the infrastructure module, number 1 for connecting
 * the environment adapter, built once through the private Create helper.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
  using System;
  using System.Diagnostics;
  using Torderel.Framework.Diagnostics.RealTimeTracing;

  #region Summary

  /// <summary>
  /// Module operation codes of module <c>Infrastructure</c>.
  /// </summary>
  #endregion
  public sealed class InfrastructureModule : SharedLayerComponent
  {
    /// <summary>
    /// Module.
    /// </summary>
    private const Module MODULE = Module.Infrastructure;

    /// <summary>
    /// Helper method to create an instance of an operation code for the current module.
    /// </summary>
    /// <param name="code">Operation code.</param>
    /// <param name="tags">Tags of operation code (optional).</param>
    /// <returns>Instance of <see cref="OPCode"/>.</returns>
    [DebuggerStepThrough]
    private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
    {
      // Domain, layer and product are identical for every shared-layer code. Only MODULE and the
      // number separate DflEnvironmentAdapterConnect from, say, code 1 of the document viewer.
      return new OPCode(OPDomain.PeldeRel, (int)Layer.Shared, (int)Product.PeldeRelShared, (int)MODULE, code, tags);
    }

    /// <summary>
    /// Events:
    ///  - Code: 1
    ///  - Tags: None
    ///  - Type: Event
    /// </summary>
    public static readonly OPCode DflEnvironmentAdapterConnect = Create(0x00000001, OPCodeTags.None);
  } // class
} // namespace
