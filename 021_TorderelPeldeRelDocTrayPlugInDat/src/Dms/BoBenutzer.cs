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
    public partial class BoBenutzer : IDataObject, INotifyPropertyChanged, IBenutzer, IIdentifier
    {
        private string idField;

        private string logInNameField;

        private string longnameField;

        private string shortnameField;

        private string numberField;

        private string _areaIdField;

        private string _areaDescriptionField;
        
        private IDataObject _parent;

        /// <remarks/>
        [XmlAttributeAttribute()]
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
        public string LogInName
        {
            get
            {
                return this.logInNameField;
            }
            set
            {
                if ((value != this.LogInName))
                {
                    this.logInNameField = value;
                    this.NotifyPropertyChanged("LogInName");
                }
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string AreaID
        {
            get
            {
                return this._areaIdField;
            }
            set
            {
                if ((value != this.AreaID))
                {
                    this._areaIdField = value;
                    this.NotifyPropertyChanged("AreaID");
                }
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string AreaDescription
        {
            get
            {
                return this._areaDescriptionField;
            }
            set
            {
                if ((value != this.AreaDescription))
                {
                    this._areaDescriptionField = value;
                    this.NotifyPropertyChanged("AreaDescription");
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
        public string Number
        {
            get
            {
                return this.numberField;
            }
            set
            {
                if ((value != this.Number))
                {
                    this.numberField = value;
                    this.NotifyPropertyChanged("Number");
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
