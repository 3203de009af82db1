namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XsdGenerator", "1.1.0.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xml.torderel.de/Dms/v01")]
    [System.Xml.Serialization.XmlSerializerAssemblyAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeDescriptionProviderAttribute(typeof(Torderel.Sdd.BusinessCore.Interfaces.TypeDescription.SddHyperTypeDescriptionProvider))]
    public class Projekt : Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject, System.ComponentModel.INotifyPropertyChanged, Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.IProjekt, Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms.IDmsBaseField
    {
        #region IDataObject

        private System.Collections.Generic.Dictionary<string, System.Collections.IList> collectionDictionary = new System.Collections.Generic.Dictionary<string, System.Collections.IList>();

        private string idField;

        private string numberField;

        private string descriptionField;

        private string mandantNrField;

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
        public string Number
        {
            get
            {
                return this.numberField;
            }
            set
            {
                if (value != this.Number)
                {
                    this.numberField = value;
                    this.NotifyPropertyChanged("Number");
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
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MandantNr
        {
            get
            {
                return this.mandantNrField;
            }
            set
            {
                if (value != this.MandantNr)
                {
                    this.mandantNrField = value;
                    this.NotifyPropertyChanged("MandantNr");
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
