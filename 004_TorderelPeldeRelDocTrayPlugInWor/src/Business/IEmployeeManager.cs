/*
 * Orders a client's responsible employees first in an employee list.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IEmployeeManager
    {
    }
}
