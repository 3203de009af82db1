/*
 * The placeholder client that law-firm documents without a client are filed under.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public class AdvocateDefaultClient
    {
        public string Identifier { get; set; }

        public string Number { get; set; }

        public string Name { get; set; }
    }
}
