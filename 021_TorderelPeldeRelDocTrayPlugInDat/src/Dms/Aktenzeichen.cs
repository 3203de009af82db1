namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    using System.Collections.Generic;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XsdGenerator", "1.1.0.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xml.torderel.de/Dms/v01")]
    [System.ComponentModel.TypeDescriptionProviderAttribute(typeof(Torderel.Sdd.BusinessCore.Interfaces.TypeDescription.SddHyperTypeDescriptionProvider))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Aktenzeichen : Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject, System.ComponentModel.INotifyPropertyChanged, Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.IAktenzeichen, Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.IIdentifier
    {
        #region IDataObject

        private System.Collections.Generic.Dictionary<string, System.Collections.IList> collectionDictionary = new System.Collections.Generic.Dictionary<string, System.Collections.IList>();

        private string areaField;

        private string areaNumberField;

        private string yearField;

        private string descriptionField;

        private string responsibleField;

        private string referenceNumberField;

        private string additionalInformationField;

        private string defaultRegisterField;

        private string defaultFolderField;

        private string defaultBereichField;

        private string defaultPersonIdField;

        private string defaultPersonNumberField;

        private string defaultPersonShortnameField;

        private string completedKzField;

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
        public string Area
        {
            get
            {
                return this.areaField;
            }
            set
            {
                if (value != this.Area)
                {
                    this.areaField = value;
                    this.NotifyPropertyChanged("Area");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AreaNumber
        {
            get
            {
                return this.areaNumberField;
            }
            set
            {
                if (value != this.AreaNumber)
                {
                    this.areaNumberField = value;
                    this.NotifyPropertyChanged("AreaNumber");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Year
        {
            get
            {
                return this.yearField;
            }
            set
            {
                if (value != this.Year)
                {
                    this.yearField = value;
                    this.NotifyPropertyChanged("Year");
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
        public string Responsible
        {
            get
            {
                return this.responsibleField;
            }
            set
            {
                if (value != this.Responsible)
                {
                    this.responsibleField = value;
                    this.NotifyPropertyChanged("Responsible");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ReferenceNumber
        {
            get
            {
                return this.referenceNumberField;
            }
            set
            {
                if (value != this.ReferenceNumber)
                {
                    this.referenceNumberField = value;
                    this.NotifyPropertyChanged("ReferenceNumber");
                }
            }
        }


        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DefaultRegister
        {
            get
            {
                return this.defaultRegisterField;
            }
            set
            {
                if (value != this.DefaultRegister)
                {
                    this.defaultRegisterField = value;
                    this.NotifyPropertyChanged("DefaultRegister");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AdditionalInformation
        {
            get
            {
                return this.additionalInformationField;
            }
            set
            {
                if (value != this.AdditionalInformation)
                {
                    this.additionalInformationField = value;
                    this.NotifyPropertyChanged("AdditionalInformation");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DefaultBereich
        {
            get
            {
                return this.defaultBereichField;
            }
            set
            {
                if (value != this.DefaultBereich)
                {
                    this.defaultBereichField = value;
                    this.NotifyPropertyChanged("DefaultBereich");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DefaultOrdner
        {
            get
            {
                return this.defaultFolderField;
            }
            set
            {
                if (value != this.DefaultOrdner)
                {
                    this.defaultFolderField = value;
                    this.NotifyPropertyChanged("DefaultOrdner");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DefaultPersonId
        {
            get
            {
                return this.defaultPersonIdField;
            }
            set
            {
                if (value != this.DefaultPersonId)
                {
                    this.defaultPersonIdField = value;
                    this.NotifyPropertyChanged("DefaultPersonId");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DefaultPersonNumber
        {
            get
            {
                return this.defaultPersonNumberField;
            }
            set
            {
                if (value != this.DefaultPersonNumber)
                {
                    this.defaultPersonNumberField = value;
                    this.NotifyPropertyChanged("DefaultPersonNumber");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DefaultPersonShortname
        {
            get
            {
                return this.defaultPersonShortnameField;
            }
            set
            {
                if (value != this.DefaultPersonShortname)
                {
                    this.defaultPersonShortnameField = value;
                    this.NotifyPropertyChanged("DefaultPersonShortname");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CompletedKz
        {
            get
            {
                return this.completedKzField;
            }
            set
            {
                if (value != this.CompletedKz)
                {
                    this.completedKzField = value;
                    this.NotifyPropertyChanged("CompletedKz");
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

        /// <remarks/>
        public string ID {
            get 
            {
                return this.ReferenceNumber;
            }
            set 
            {
                if (value != this.ID)
                {
                    this.ReferenceNumber = value;
                    this.NotifyPropertyChanged("ID");
                }
            }
        } 

    }
}
