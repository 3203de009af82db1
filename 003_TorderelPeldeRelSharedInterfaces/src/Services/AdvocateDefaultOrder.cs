/*
 * The placeholder order that law-firm documents without an order are filed under.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public class AdvocateDefaultOrder
    {
        public string YearNumber { get; set; }

        public string Name { get; set; }
    }
}
