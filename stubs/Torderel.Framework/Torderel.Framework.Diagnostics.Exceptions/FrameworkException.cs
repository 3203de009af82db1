// Stand-in for Torderel.Framework (exceptions): base of the framework's exceptions, with an
// optional message id and the style in which the error dialog shows it.
using System;
using System.Runtime.Serialization;

namespace Torderel.Framework.Diagnostics.Exceptions
{
    [Serializable]
    public class FrameworkException : Exception
    {
        public FrameworkException() { }

        public FrameworkException(string message) : base(message) { }

        public FrameworkException(string message, Exception innerException) : base(message, innerException) { }

        public FrameworkException(string id, string message) : base(message)
        {
            Id = id;
        }

        public FrameworkException(string id, string message, Exception innerException) : base(message, innerException)
        {
            Id = id;
        }

        protected FrameworkException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Id = info.GetString("FrameworkException.Id");
            DisplayStyle = (ExceptionDisplayStyle)info.GetInt32("FrameworkException.DisplayStyle");
        }

        public string Id { get; }

        public ExceptionDisplayStyle DisplayStyle { get; private set; }

        public void SetExceptionDisplayStyle(ExceptionDisplayStyle displayStyle)
        {
            DisplayStyle = displayStyle;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("FrameworkException.Id", Id);
            info.AddValue("FrameworkException.DisplayStyle", (int)DisplayStyle);
        }
    }
}
