/*
 * Models preset values for mask fields in XML. The root element holds one FieldCollection, which
 * wraps a Fields list of Field entries, each with a Name attribute and a DefaultPreset element.
 * Both constructors create empty containers, so a fresh model serializes as is and AddField works
 * without setup.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    [XmlRoot("TorderelMaskDefinition", Namespace = "http://www.dmsvendor.example", IsNullable = false)]
    public class PeldeRelMaskModel
    {
        private FieldCollection _fieldCollection;

        public PeldeRelMaskModel()
        {
            _fieldCollection = new FieldCollection();
        }

        [XmlElement]
        public FieldCollection FieldCollection
        {
            get
            {
                return _fieldCollection;
            }
            set
            {
                _fieldCollection = value;
            }
        }
    }

    [System.Serializable]
    public class FieldCollection
    {
        private List<Field> _fields;

        public FieldCollection()
        {
            _fields = new List<Field>();
        }

        /// <summary>
        /// Each entry is written as a Field element inside the Fields wrapper. For example, a field
        /// named Customer with preset 42 becomes a Field with Name="Customer" and a DefaultPreset
        /// child holding 42.
        /// </summary>
        [XmlArray("Fields")]
        [XmlArrayItem("Field", typeof(Field))]
        public List<Field> Fields
        {
            get
            {
                return _fields;
            }
            set
            {
                _fields = value;
            }
        }

        public void AddField(Field field)
        {
            _fields.Add(field);
        }

	}

	public class Field
    {
        [XmlAttribute("Name")]
        public string FieldName { get; set; }

        [XmlElement("DefaultPreset")]
        public string DefaultPreset { get; set; }
    }
}
