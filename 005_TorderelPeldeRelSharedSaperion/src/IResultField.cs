/*
 * Result list entry with a name, an integer sort value and a field name.
 */
using System;
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IResultField : IDisposable
    {
        string Name { get; }
        int Sort { get; }
        string Field { get; }
    }
}
