// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Data): one stored index value of a
// tray document, by key.
namespace PeldeRel.Dokumentekorb.Data
{
    public class IndexDataItem
    {
        public IndexDataItem()
        {
        }

        public IndexDataItem(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }

        public string Value { get; set; }
    }
}
