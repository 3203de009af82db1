// Stand-in for Torderel.Framework (environment): the switch for the application's idle processing;
// on until someone switches it off.
namespace Torderel.Framework.Environment
{
    public class ApplicationIdleService : IApplicationIdleService
    {
        public bool Enabled { get; set; } = true;
    }
}
