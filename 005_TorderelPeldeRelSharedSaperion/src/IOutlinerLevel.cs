/*
 * One level of an outliner control, naming its definition, target, select, join and home fields
 * and its edit mask.
 */
using System;
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IOutlinerLevel : IDisposable
    {
        string DefName { get; }
        string TargetField { get; }
        string SelectField { get; }
        string JoinField { get; }
        string HomeField { get; }
        string EditMask { get; }
    }
}
