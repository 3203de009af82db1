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
    [XmlSerializerAssembly()]
    public partial class Personal : IDataObject, INotifyPropertyChanged, IWorker
    {
        
        private string idField;
        
        private string numberField;
        
        private string descriptionField;
        
        private string mandantGuidField;
        
        private string mandantNrField;

        private string sysRowId;
        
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

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string MandantGuid
        {
            get
            {
                return this.mandantGuidField;
            }
            set
            {
                if ((value != this.mandantGuidField))
                {
                    this.mandantGuidField = value;
                    this.NotifyPropertyChanged("MandantGuid");
                }
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string MandantNr
        {
            get
            {
                return this.mandantNrField;
            }
            set
            {
                if ((value != this.MandantNr))
                {
                    this.mandantNrField = value;
                    this.NotifyPropertyChanged("MandantNr");
                }
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string SysRowId
        {
            get
            {
                return this.sysRowId;
            }
            set
            {
                if ((value != this.SysRowId))
                {
                    this.sysRowId = value;
                    this.NotifyPropertyChanged("SysRowId");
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
        public string DisplayName
        {
            get
            {
                return string.Format("{0} - {1}", idField, descriptionField);
            }
        }
    }
}
