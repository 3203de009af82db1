// Stand-in for the Goal framework: the metadata (key and text value) of a mass letter or a letter.
namespace TORDEREL.Framework.Interop.Office.Goal.Common
{
    public interface IMetaData
    {
        /// <summary>The value of the key, or null when the key is not there.</summary>
        string Check(string key);
        bool Exists(string key);
        string this[string key] { get; set; }
    }
}
