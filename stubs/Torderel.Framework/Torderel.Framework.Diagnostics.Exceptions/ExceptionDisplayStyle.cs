// Stand-in for Torderel.Framework (exceptions): how much of an exception the error dialog shows.
namespace Torderel.Framework.Diagnostics.Exceptions
{
    public enum ExceptionDisplayStyle
    {
        All,
        Message,
        Dialog
    }
}
