// Stand-in for Office.Core (interop): one document property.
namespace Microsoft.Office.Core
{
    public class DocumentProperty
    {
        private readonly DocumentProperties _owner;

        internal DocumentProperty(DocumentProperties owner) { _owner = owner; }

        public string Name { get; set; }
        public MsoDocProperties Type { get; set; }
        public dynamic Value { get; set; }

        public void Delete() { _owner.Items.Remove(this); }
    }
}
