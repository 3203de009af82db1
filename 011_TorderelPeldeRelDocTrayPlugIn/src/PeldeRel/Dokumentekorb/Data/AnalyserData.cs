/*
 * The root of a document-recognition result as XmlSerializer reads it from the tray's analyser
 * text: a list of items, each with a key and its alternatives (see Analyser.cs).
 */
namespace PeldeRel.Dokumentekorb.Data
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, TypeName = "PeldeRel.Pea.Recognition.AnalyserData")]
    [System.Xml.Serialization.XmlRootAttribute("AnalyserData", IsNullable = false)]
    public class AnalyserData
    {
        [System.Xml.Serialization.XmlElementAttribute("Item")]
        public System.Collections.Generic.List<AnalyserDataItem> Item { get; set; }
    }
}
