namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XsdGenerator", "1.1.0.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable]
    [XmlSerializerAssemblyAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.torderel.de/Dms/v01")]
    [System.ComponentModel.TypeDescriptionProviderAttribute(typeof(Torderel.Sdd.BusinessCore.Interfaces.TypeDescription.SddHyperTypeDescriptionProvider))]
    public class Kost2 : Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject, System.ComponentModel.INotifyPropertyChanged, IKost, Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms.IDmsBaseField {
        
        private string idField;
        
        private string numberField;
        
        private string descriptionField;
        
        private string mandantNrField;
        
        private Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject _parent;
        
        private System.Collections.Generic.Dictionary<string, System.Collections.IList> collectionDictionary
 = new System.Collections.Generic.Dictionary<string, System.Collections.IList>();
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string ID {
            get {
                return this.idField;
            }
            set {
                if (value != this.ID)
				{
                    this.idField = value;
                    this.NotifyPropertyChanged("ID");
				}
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Number {
            get {
                return this.numberField;
            }
            set {
                if (value != this.Number)
				{
					this.numberField = value;
                    this.NotifyPropertyChanged("Number");
				}
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                if (value != this.Description)
                {
                    this.descriptionField = value;
                    this.NotifyPropertyChanged("Description");
                }
            }
        }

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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.Browsable(false)]
        public virtual Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject Parent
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        public virtual System.Collections.IList GetCollection(string key) {
            return SddHelper.GetCollection(this,
                this.collectionDictionary, key);
        }
        
        public virtual void AddCollection(string key, System.Collections.IList collection) {
            if (!this.collectionDictionary.ContainsKey(key)) {
                this.collectionDictionary.Add(key, collection);
            }
        }
        
        public virtual void NotifyPropertyChanged(string info) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, 
                        new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
    }
}
