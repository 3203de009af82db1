/*
 * The number and comment of a new revision.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business
{
    public class OiRevisionInfo
    {
        public int Number { get; set; }

        public string Comment { get; set; }
    }
}
