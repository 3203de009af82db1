// Stand-in for Torderel.Sdd (data service): runs a request and returns its answer.
namespace Torderel.Sdd.Data.ClientInterfaces
{
    public interface IRequestHandler
    {
        Response Execute(Request request);
    }
}
