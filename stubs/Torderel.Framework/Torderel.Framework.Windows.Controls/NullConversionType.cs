// Stand-in for Torderel.Framework (WinForms "Extended" controls): how an empty text is handed to a binding.

namespace Torderel.Framework.Windows.Controls
{
    public enum NullConversionType
    {
        Unchanged,
        Null,
        EmptyString,
        EmptyStringToNull,
        Zero
    }
}
