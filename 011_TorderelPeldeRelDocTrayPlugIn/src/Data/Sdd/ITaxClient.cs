/*
 * A tax client whose Number is a non-nullable UInt64, unlike the nullable number on IBrowseClient.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    public interface ITaxClient
    {
        Guid Id { get; }

        UInt64 Number { get; }

        string Name { get; }

        ClientType Type { get; }

        ClientState State { get; }
    }
}
