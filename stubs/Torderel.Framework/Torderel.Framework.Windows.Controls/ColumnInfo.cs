// Stand-in for Torderel.Framework (WinForms "Extended" controls): a column of a band, by key.
namespace Torderel.Framework.Windows.Controls
{
    public class ColumnInfo
    {
        public ColumnInfo(int band, string key)
        {
            Band = band;
            Key = key;
        }

        public int Band { get; private set; }

        public string Key { get; private set; }
    }
}
