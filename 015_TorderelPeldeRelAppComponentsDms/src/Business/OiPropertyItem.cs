/*
 * Holds one setting on the settings screen: name, category and string value, plus the IsValid and
 * IsDirty flags the screen sets after checking or changing the value.
 */
namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Business
{
    public class OiPropertyItem
    {
        #region Properties

        public string Name { get; set; }
        public string Categorie { get; set; }
        public string Value { get; set; }
        public bool IsValid { get; set; }
        public bool IsDirty { get; set; }

        #endregion

        #region Constructor

        public OiPropertyItem()
        {
        }

        #endregion
    }
}
