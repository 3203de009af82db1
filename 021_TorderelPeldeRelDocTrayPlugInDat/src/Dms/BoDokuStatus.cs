namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    using System;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    using Torderel.Sdd.BusinessCore.Interfaces.DataObjects;
    using Torderel.Sdd.BusinessCore.Interfaces.TypeDescription;
    
    
    /// <remarks/>
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("XsdGenerator", "1.1.0.1")]
    [TypeDescriptionProviderAttribute(typeof(SddHyperTypeDescriptionProvider))]
    [XmlTypeAttribute(Namespace="http://xml.torderel.de/Dms/v01")]
    [XmlSerializerAssembly()]
    public partial class BoDokuStatus : IDataObject, INotifyPropertyChanged, IDocumentStatus
    {
        private string idField;

        private string descriptionField;
        
        private IDataObject _parent;

        /// <remarks/>
        [XmlAttributeAttribute(DataType="integer")]
        public string ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                if ((value != this.ID))
                {
                    this.idField = value;
                    this.NotifyPropertyChanged("ID");
                }
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                if ((value != this.Description))
                {
                    this.descriptionField = value;
                    this.NotifyPropertyChanged("Description");
                }
            }
        }

        [XmlIgnoreAttribute()]
        [BrowsableAttribute(false)]
        public virtual IDataObject Parent
        {
            get
            {
                return this._parent;
            }
            set
            {
                this._parent = value;
            }
        }

        private System.Collections.Generic.Dictionary<string, IList> collectionDictionary = new System.Collections.Generic.Dictionary<string, IList>();

        /// <remarks/>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns a specific list based on the specified key
        /// </summary>
        /// <param name="key">The requested relation named according to the xml relation key property</param>
        /// <returns>The requested list</returns>
        public virtual IList GetCollection(string key)
        {
            return SddHelper.GetCollection(this, this.collectionDictionary, key);
        }

        /// <summary>
        /// Adds a new list to the relations dictionary
        /// </summary>
        /// <param name="key">Key used for searching the list</param>
        /// <param name="collection">The specific list to be added</param>
        public virtual void AddCollection(string key, IList collection)
        {
            if ((this.collectionDictionary.ContainsKey(key) == false))
            {
                this.collectionDictionary.Add(key, collection);
            }
        }

        /// <summary>
        /// Suggest the belonging object updated the list
        /// </summary>
        public virtual void NotifyPropertyChanged(string info)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
