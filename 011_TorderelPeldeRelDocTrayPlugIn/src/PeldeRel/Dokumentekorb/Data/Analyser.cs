/*
 * Defines classes that XmlSerializer maps to and from document-recognition results. An item has a
 * key and a list of alternatives. Each alternative carries a value, a warning, two preassign
 * flags, geometries that place the value on a page, and keyed parameters. The classes are plain
 * mutable holders with no shared state, and every list stays null until assigned, so readers must
 * check for null. Defining CODE_ANALYSIS keeps the SuppressMessage attributes in the compiled
 * assembly, because those attributes are conditional on that symbol.
 */
#define CODE_ANALYSIS

namespace PeldeRel.Dokumentekorb.Data
{
    #pragma warning disable 1591

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true,
                                               TypeName = "PeldeRel.Pea.Recognition.AnalyserDataItem")]
    public class AnalyserDataItem
    {
        /// <summary>
        /// Null after construction. It is written as an Alternatives wrapper element holding one
        /// Alternative element per entry, and an empty list still writes the wrapper.
        /// </summary>
        private System.Collections.Generic.List<AnalyserDataItemAlternative> alternativeField;

        private string keyField;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
                                                         "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [System.Xml.Serialization.XmlArrayAttribute("Alternatives")]
        [System.Xml.Serialization.XmlArrayItemAttribute("Alternative")]
        public System.Collections.Generic.List<AnalyserDataItemAlternative> Alternative
        {
            get { return alternativeField; }
            set { alternativeField = value; }
        }

        /// <summary>
        /// Written as the key attribute of the item's element, not as a child element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("key")]
        public string Key
        {
            get { return keyField; }
            set { keyField = value; }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true,
                                               TypeName = "PeldeRel.Pea.Recognition.AnalyserDataItemAlternative")]
    public class AnalyserDataItemAlternative
    {
        private System.Collections.Generic.List<AnalyserDataItemAlternativeParameter> parametersField;

        private System.Collections.Generic.List<Geometry> geometriesField;

        private string valueField;

        private string warningField;

        /// <summary>
        /// Starts as true to match DefaultValue(true) on Preassign. XmlSerializer omits the element
        /// when the value is true, and a document without it leaves this initializer's true in
        /// place on read.
        /// </summary>
        private bool preassignField = true;

        /// <summary>
        /// Starts as false, which matches DefaultValue(false), so the element appears in XML only
        /// when the flag is set.
        /// </summary>
        private bool preassignBecauseOfDocumentTypeField;

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Value
        {
            get { return valueField; }
            set { valueField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Warning
        {
            get { return warningField; }
            set { warningField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool Preassign
        {
            get { return preassignField; }
            set { preassignField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool PreassignBecauseOfDocumentType
        {
            get { return preassignBecauseOfDocumentTypeField; }
            set { preassignBecauseOfDocumentTypeField = value; }
        }

        /// <summary>
        /// With IsNullable false, a null list writes no Geometries element at all instead of an
        /// xsi:nil marker.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
                                                         "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [System.Xml.Serialization.XmlArrayAttribute("Geometries", IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Geometry", IsNullable = false)]
        public System.Collections.Generic.List<Geometry> Geometries
        {
            get { return geometriesField; }
            set { geometriesField = value; }
        }

        /// <summary>
        /// Follows the same null rule as Geometries: a null list is omitted, and an empty list
        /// writes an empty Parameters element.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
                                                         "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [System.Xml.Serialization.XmlArrayAttribute("Parameters", IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Parameter", IsNullable = false)]
        public System.Collections.Generic.List<AnalyserDataItemAlternativeParameter> Parameters
        {
            get { return parametersField; }
            set { parametersField = value; }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true,
                                               TypeName = "PeldeRel.Pea.Recognition.Geometry")]
    public class Geometry
    {
        private string keyField;

        private string valueField;

        /// <summary>
        /// Page 0 is one of the zero values that IsNull treats as no position.
        /// </summary>
        private int pageField;

        private GeometryLocation locationField;

        private GeometrySize sizeField;

        /// <summary>
        /// Confidence stays text as read, while Quality is parsed as a double, so a non-numeric
        /// Quality element fails deserialization.
        /// </summary>
        private string confidenceField;

        private double qualityField;

        [System.Xml.Serialization.XmlAttributeAttribute("key")]
        public string Key
        {
            get { return keyField; }
            set { keyField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Value
        {
            get { return valueField; }
            set { valueField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int Page
        {
            get { return pageField; }
            set { pageField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public GeometryLocation Location
        {
            get { return locationField; }
            set { locationField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public GeometrySize Size
        {
            get { return sizeField; }
            set { sizeField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Confidence
        {
            get { return confidenceField; }
            set { confidenceField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public double Quality
        {
            get { return qualityField; }
            set { qualityField = value; }
        }

        /// <summary>
        /// Reports whether this geometry has no usable position. It is true if Location or Size is
        /// null, or if X, Y, Height, Width and Page are all zero. Because &amp;&amp; binds tighter
        /// than ||, the zero checks form one group. For example, Location (0,0) with Size (0,0) on
        /// Page 1 returns false because the page is nonzero. Key, Value, Confidence and Quality are
        /// not examined.
        /// </summary>
        public bool IsNull()
        {
            if (this.Location == null || this.Size == null ||
                this.Location.X == 0 && this.Location.Y == 0 && this.Size.Height == 0 &&
                this.Size.Width == 0 && this.Page == 0)
            {
                return true;
            }

            return false;
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true,
                                               TypeName = "PeldeRel.Pea.Recognition.AnalyserDataItemAlternativeParameter")]
    public class AnalyserDataItemAlternativeParameter
    {
        private string keyField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute("key")]
        public string Key
        {
            get { return keyField; }
            set { keyField = value; }
        }

        /// <summary>
        /// The value becomes the text content of the Parameter element, beside the key attribute,
        /// rather than a child element.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get { return valueField; }
            set { valueField = value; }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true,
                                               TypeName = "PeldeRel.Pea.Recognition.GeometryLocation")]
    public class GeometryLocation
    {
        private int xField;

        private int yField;

        /// <summary>
        /// X and Y are child elements with a default of zero, so a missing element reads as 0 and
        /// can make the owning Geometry count as null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public int X
        {
            get { return xField; }
            set { xField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int Y
        {
            get { return yField; }
            set { yField = value; }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true,
                                               TypeName = "PeldeRel.Pea.Recognition.GeometrySize")]
    public class GeometrySize
    {
        private int widthField;

        private int heightField;

        /// <summary>
        /// Width and Height read as 0 when absent, which IsNull treats as an empty size when the
        /// other values are also zero.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public int Width
        {
            get { return widthField; }
            set { widthField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int Height
        {
            get { return heightField; }
            set { heightField = value; }
        }
    }

    #pragma warning restore 1591
}
