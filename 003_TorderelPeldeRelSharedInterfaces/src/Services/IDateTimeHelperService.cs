namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    /// <summary>
    /// Provides the interface to get the date time format
    /// </summary>
    /// <version>1.0</version>
    public interface IDateTimeHelperService
    {
        /// <summary>
        /// Give the date format for DateTimeStamp
        /// </summary>
        /// <returns>returns a valid date time format</returns>
        /// <version>1.0</version>
        string GiveDateFormatForSysTimeStamp();
    }
}
