/*
 * Definition of one database field: its type as a number and as text, its length, index,
 * mandatory, unique and multi-value flags with their separators, and its lookup table settings.
 */
using System;
namespace Torderel.PeldeRel.Shared.Saperion
{
	public interface IDdcField : IDisposable
	{
		bool HasLookupTable { get; }
		bool IsIndex { get; }
		bool IsMandatory { get; }
		bool IsMultiValue { get; }
		bool IsUnique { get; }
		int Length { get; }
		string LookupTableDef { get; }
		string LookupTableField { get; }
		bool LookupTablesDirect { get; }
		string LookupTableMask { get; }
		string MultiValueSeparators { get; }
		string Name { get; }
		int Type { get; }
		string TypeText { get; }
	}
}
