// Stand-in for Torderel.Framework (environment): switches the application's idle processing on or off.
namespace Torderel.Framework.Environment
{
    public interface IApplicationIdleService
    {
        bool Enabled { get; set; }
    }
}
