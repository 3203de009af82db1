/*
 * Defines tracing codes for domain-model handling. Each public code is built once during type
 * initialization by Create, from the Dms domain, the fixed numbers 9 and 2, the DomainModel
 * module and the code's own number.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
  /// <summary>
	/// Defines the OpCode-Keys for the module: DomainModelHandling.
  /// The subset [36000-36999] is reserved for the shared layer.
	/// </summary>
	public sealed class DomainModelModule: SharedLayerComponent
	{
		#region Properties
    /// <summary>
    /// MODULE is a constant, so it is already set when the static fields below call Create.
    /// </summary>
    private const Module MODULE = Module.DomainModel;
    #endregion


    #region Static members

    public static readonly Torderel.Framework.Diagnostics.RealTimeTracing.OPCode GetTableName = Create( 1 );

		public static readonly Torderel.Framework.Diagnostics.RealTimeTracing.OPCode SetDocumentPropertySequence = Create( 5 );
    #endregion

    private static Torderel.Framework.Diagnostics.RealTimeTracing.OPCode Create( int code, Torderel.Framework.Diagnostics.RealTimeTracing.OPCodeTags tags = Torderel.Framework.Diagnostics.RealTimeTracing.OPCodeTags.None )
		{
		  return new Torderel.Framework.Diagnostics.RealTimeTracing.OPCode( Torderel.Framework.Diagnostics.RealTimeTracing.OPDomain.Dms, 9, 2, ( int )MODULE, code, tags );
		}
	}
}
