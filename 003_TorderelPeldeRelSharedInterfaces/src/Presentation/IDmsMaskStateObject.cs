/*
 * Disposable per-window mask state with a handle, a string indexer for keyed values and two
 * boolean flags.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Presentation
{
    using System;

    public interface IDmsMaskStateObject : IDisposable
    {
        IntPtr Handle { get; }

        String this[String key] { get; set; }

        Boolean HasErledigerVorbelegung { get; set; }

        Boolean IsTopicSaved { get; set; }
    }
}
