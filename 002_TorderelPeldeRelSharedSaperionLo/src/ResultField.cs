/*
 * Wraps one late-bound result field of a search control as a typed IResultField.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
	public class ResultField : LateBoundComObject, IResultField
	{
		public ResultField(object o)
			: base(o)
		{
		}

		public string Name => (string)this["Name"];

		public int Sort => (int)this["Sort"];

		public string Field => (string)this["Field"];

		internal static object CreateObject(object o)
		{
			if (o == null)
				return null;
			return new ResultField(o);
		}
	}
}
