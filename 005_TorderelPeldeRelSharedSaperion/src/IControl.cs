/*
 * One control on a mask, identified by IdNr, Name and window handle. It carries position, size,
 * visibility and enabled state, a Value string, a mandatory mode and a limit. Outliner levels and
 * result fields come back as untyped collections whose items must be cast.
 */
using System;
namespace Torderel.PeldeRel.Shared.Saperion
{
	public interface IControl : IDisposable
	{
		string BitmapPath { get; }
		ButtonType ButtonType { get; }
		bool Enabled { get; set; }
		int Height { get; set; }
		int HWnd { get; }
		int IdNr { get; }
		int Left { get; set; }
		int Levels { get; }
		FieldLimits Limit { get; }
		MandatoryValues Mandatory { get; set; }
		string Name { get; }
		ISaperionCollection OlLevels { get; }
		bool PersistentVariable { get; }
		ISaperionCollection ResultFields { get; }
		bool SaveContent { get; set; }
		int Top { get; set; }
		ControlFieldTypes Type { get; }
        string Value { get; set; }
        bool Variable { get; }
		bool Visible { get; set; }
		int Width { get; set; }
	}
}
