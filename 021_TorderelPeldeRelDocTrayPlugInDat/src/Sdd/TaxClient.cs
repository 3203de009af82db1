/*
 * Plain data holder for a tax client, with its Guid identity, number, name, client type and state
 * as settable properties behind ITaxClient.
 */
using System;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Pfb;
using Torderel.Sdd.Data.ClientInterfaces;

#pragma warning disable 1591
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    internal sealed class TaxClient : ITaxClient
    {
        public Guid Id { get; set; }

        public ulong Number { get; set; }

        public string Name { get; set; }

        public ClientType Type { get; set; }

        public ClientState State { get; set; }
    }
}
#pragma warning restore 1591
