/*
 * Named global pool with a condition, a default flag, a server name and a linked IServerPool;
 * Refresh and Delete return bool.
 */
using System;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IGlobalPool : IDisposable
    {
        string Condition { get; set; }
        bool Default { get; set; }
        string Name { get; set; }
        IServerPool Pool { get; set; }
        string Server { get; }
        bool Refresh();
        bool Delete();
    }
}
