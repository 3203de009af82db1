// Stand-in for Microsoft Outlook (interop): a mail folder with its items.
namespace Microsoft.Office.Interop.Outlook
{
    public class MAPIFolder
    {
        internal MAPIFolder(string name, MAPIFolder parent)
        {
            Name = name;
            Parent = parent;
            Items = new Items(this);
        }

        public string Name { get; }
        public object Parent { get; }
        public Items Items { get; }
    }
}
