// Stand-in for Torderel.Framework (validation): the value a custom validation rule checks and its verdict.
using System;

namespace Torderel.Framework.Validation
{
    public class CustomValidationEventArgs : EventArgs
    {
        public CustomValidationEventArgs(object value)
        {
            Value = value;
            IsValid = true;
        }

        public object Value { get; private set; }

        public bool IsValid { get; set; }
    }
}
