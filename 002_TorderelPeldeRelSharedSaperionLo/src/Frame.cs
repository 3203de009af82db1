/*
 * Wraps one late-bound frame (window) of a document as an IFrame: its window class and text.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
	public class Frame : LateBoundComObject, IFrame
	{
		public Frame(object o)
			: base(o)
		{
		}

		public int Type => (int)this["Type"];

		public string Text => (string)this["Text"];

		internal static object CreateObject(object o)
		{
			if (o == null)
				return null;
			return new Frame(o);
		}
	}
}
