/*
 * Plain, non-flag enum of application contexts, stored in IContextContainer.Application.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    public enum ApplicationContext
    {
        None              = 0,
        Ddma              = 1,
        OfficeIntegration = 2,
        Ema               = 3,
        Arbeitsplatz      = 4,
        Vorgangsmappe     = 5,
        Unknown           = 6,
        UnknownContext    = Unknown,
        MicrosoftOutlook  = 7
    }
}
