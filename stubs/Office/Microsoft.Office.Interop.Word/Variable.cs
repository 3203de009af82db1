// Stand-in for Microsoft Word (interop): one document variable.
namespace Microsoft.Office.Interop.Word
{
    public class Variable
    {
        internal Variable(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public string Value { get; }
    }
}
