namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XsdGenerator", "1.1.0.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xml.torderel.de/Dms/v01")]
    [System.Xml.Serialization.XmlSerializerAssemblyAttribute()]
    [System.ComponentModel.TypeDescriptionProviderAttribute(typeof(Torderel.Sdd.BusinessCore.Interfaces.TypeDescription.SddHyperTypeDescriptionProvider))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Ordner : Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject, System.ComponentModel.INotifyPropertyChanged, Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.IOrdner
    {
        #region IDataObject

        private System.Collections.Generic.Dictionary<string, System.Collections.IList> collectionDictionary = new System.Collections.Generic.Dictionary<string, System.Collections.IList>();

        private string idField;

        private string descriptionField;

        private string link_IDField;

        private string link_DescriptionField;

        #region IDataObject.Parent

	[System.Xml.Serialization.XmlIgnore()]
	[System.ComponentModel.Browsable(false)]
	public virtual Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject Parent 
	{
		get
		{
			return _parent;
		}
		set
		{
			_parent = value;
		}
	}
	private Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject _parent;
	#endregion

        /// IDataObject::GetCollection
        public virtual System.Collections.IList GetCollection(string key)
        {
            return SddHelper.GetCollection(this, collectionDictionary, key);
        }

        /// IDataObject::AddCollection
        public virtual void AddCollection(string key, System.Collections.IList collection)
        {
            if (!collectionDictionary.ContainsKey(key))
            {
                collectionDictionary.Add(key, collection);
            }
        }
        #endregion IDataObject

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                if (value != this.ID)
                {
                    this.idField = value;
                    this.NotifyPropertyChanged("ID");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                if (value != this.Description)
                {
                    this.descriptionField = value;
                    this.NotifyPropertyChanged("Description");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string Link_ID
        {
            get
            {
                return this.link_IDField;
            }
            set
            {
                if (value != this.Link_ID)
                {
                    this.link_IDField = value;
                    this.NotifyPropertyChanged("Link_ID");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Link_Description
        {
            get
            {
                return this.link_DescriptionField;
            }
            set
            {
                if (value != this.Link_Description)
                {
                    this.link_DescriptionField = value;
                    this.NotifyPropertyChanged("Link_Description");
                }
            }
        }

        /// <remarks/>
        public virtual void NotifyPropertyChanged(string info)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
    }
}
