/*
 * Wraps one level of a late-bound outliner control as a typed IOutlinerLevel.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
	/// <summary>
	/// All six properties are read-only and are fetched late-bound on every access.
	/// </summary>
	public class OutlinerLevel : LateBoundComObject, IOutlinerLevel
	{
		public OutlinerLevel(object o)
			: base(o)
		{
		}

		public string DefName => (string)this["DefName"];

		public string TargetField => (string)this["TargetField"];

		public string SelectField => (string)this["SelectField"];

		public string JoinField => (string)this["JoinField"];

		public string HomeField => (string)this["HomeField"];

		public string EditMask => (string)this["EditMask"];

		/// <summary>
		/// Returns object, not IOutlinerLevel, so it fits object-typed factory delegates; null
		/// gives null.
		/// </summary>
		internal static object CreateObject(object o)
		{
			if (o == null)
				return null;
			return new OutlinerLevel(o);
		}
	}
}
