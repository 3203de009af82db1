namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    using Torderel.Sdd.BusinessCore.Interfaces.DataObjects;
    using Torderel.Sdd.BusinessCore.Interfaces.TypeDescription;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("XsdGenerator", "1.1.0.1")]
    [TypeDescriptionProviderAttribute(typeof(SddHyperTypeDescriptionProvider))]
    [XmlTypeAttribute(Namespace="http://xml.torderel.de/Dms/v01")]
    public partial class Ereignis : IDataObject, INotifyPropertyChanged, IEreignis, IIdentifier
    {
        private string descriptionField;
        
        private string yearField;
        
        private string typeField;
        
        private string committeeField;
        
        private string dateField;
        
        private string shortnameField;
        
        private string longnameField;
        
        private IDataObject _parent;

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
                    NotifyPropertyChanged("Description");
                }
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Year
        {
            get
            {
                return this.yearField;
            }
            set
            {
                if ((value != this.Year))
                {
                    this.yearField = value;
                    this.NotifyPropertyChanged("Year");
                }
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                if ((value != this.Type))
                {
                    this.typeField = value;
                    this.NotifyPropertyChanged("Type");
                }
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Committee
        {
            get
            {
                return this.committeeField;
            }
            set
            {
                if ((value != this.Committee))
                {
                    this.committeeField = value;
                    this.NotifyPropertyChanged("Committee");
                }
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                if ((value != this.Date))
                {
                    this.dateField = value;
                    this.NotifyPropertyChanged("Date");
                }
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Shortname
        {
            get
            {
                return this.shortnameField;
            }
            set
            {
                if ((value != this.Shortname))
                {
                    this.shortnameField = value;
                    this.NotifyPropertyChanged("Shortname");
                }
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Longname
        {
            get
            {
                return this.longnameField;
            }
            set
            {
                if ((value != this.Longname))
                {
                    this.longnameField = value;
                    this.NotifyPropertyChanged("Longname");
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

        /// <remarks/>
        public string ID
        {
            get
            {
                return this.Description;
            }
            set
            {
                if ((value != this.ID))
                {
                    this.Description = value;
                    this.NotifyPropertyChanged("ID");
                }
            }
        }
    }
}
