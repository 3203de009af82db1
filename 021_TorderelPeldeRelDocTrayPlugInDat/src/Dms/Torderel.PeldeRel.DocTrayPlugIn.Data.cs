namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms {
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Torderel.Sdd.BusinessCore.Interfaces.DataObjects;
    using Torderel.Sdd.BusinessCore.Interfaces.TypeDescription;


    [Serializable()]
    [GeneratedCode("XsdGenerator", "1.1.0.1")]
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://xml.vendor.example/Dms/v01")]
    [System.ComponentModel.TypeDescriptionProvider(typeof(SddHyperTypeDescriptionProvider))]
    public class Lehrgang : IDataObject, INotifyPropertyChanged, ILehrgang, IIdentifier {
        
        private string idField;
        
        private string shortIDField;
        
        private string yearField;
        
        private string descriptionField;
        
        private string dateFromField;
        
        private string dateToField;
        
        private string dateDeletedField;
        
        private IDataObject _parent;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.idField;
            }
            set {
                if ((value != this.ID)) {
                    this.idField = value;
                    this.NotifyPropertyChanged("ID");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShortID {
            get {
                return this.shortIDField;
            }
            set {
                if ((value != this.ShortID)) {
                    this.shortIDField = value;
                    this.NotifyPropertyChanged("ShortID");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Year {
            get {
                return this.yearField;
            }
            set {
                if ((value != this.Year)) {
                    this.yearField = value;
                    this.NotifyPropertyChanged("Year");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                if ((value != this.Description)) {
                    this.descriptionField = value;
                    this.NotifyPropertyChanged("Description");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DateFrom {
            get {
                return this.dateFromField;
            }
            set {
                if ((value != this.DateFrom)) {
                    this.dateFromField = value;
                    this.NotifyPropertyChanged("DateFrom");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DateTo {
            get {
                return this.dateToField;
            }
            set {
                if ((value != this.DateTo)) {
                    this.dateToField = value;
                    this.NotifyPropertyChanged("DateTo");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DateDeleted {
            get {
                return this.dateDeletedField;
            }
            set {
                if ((value != this.DateDeleted)) {
                    this.dateDeletedField = value;
                    this.NotifyPropertyChanged("DateDeleted");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public virtual IDataObject Parent {
            get {
                return this._parent;
            }
            set {
                this._parent = value;
            }
        }
        
        [field: System.NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        
        public virtual IList GetCollection(string key) {
            return SddHelper.GetCollection(this, this.collectionDictionary, key);
        }
        
        public virtual void AddCollection(string key, IList collection) {
            if ((this.collectionDictionary.ContainsKey(key) == false)) {
                this.collectionDictionary.Add(key, collection);
            }
        }
        
        public virtual void NotifyPropertyChanged(string info) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        private Dictionary<string, IList> collectionDictionary = new Dictionary<string, IList>();
    }
    
    [Serializable()]
    [GeneratedCode("XsdGenerator", "1.1.0.1")]
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://xml.vendor.example/Dms/v01")]
    [System.ComponentModel.TypeDescriptionProvider(typeof(SddHyperTypeDescriptionProvider))]
    public class Person : IDataObject, INotifyPropertyChanged, IPerson, IIdentifier {
        
        private string idField;
        
        private string shortIDField;
        
        private string descriptionField;
        
        private string streetField;
        
        private string locationField;

        private string dateDeletedField;
        
        private IDataObject _parent;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.idField;
            }
            set {
                if ((value != this.ID)) {
                    this.idField = value;
                    this.NotifyPropertyChanged("ID");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShortID {
            get {
                return this.shortIDField;
            }
            set {
                if ((value != this.ShortID)) {
                    this.shortIDField = value;
                    this.NotifyPropertyChanged("ShortID");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                if ((value != this.Description)) {
                    this.descriptionField = value;
                    this.NotifyPropertyChanged("Description");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Street {
            get {
                return this.streetField;
            }
            set {
                if ((value != this.Street)) {
                    this.streetField = value;
                    this.NotifyPropertyChanged("Street");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Location {
            get {
                return this.locationField;
            }
            set {
                if ((value != this.Location)) {
                    this.locationField = value;
                    this.NotifyPropertyChanged("Location");
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DateDeleted {
            get {
                return this.dateDeletedField;
            }
            set {
                if ((value != this.DateDeleted)) {
                    this.dateDeletedField = value;
                    this.NotifyPropertyChanged("DateDeleted");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public virtual IDataObject Parent {
            get {
                return this._parent;
            }
            set {
                this._parent = value;
            }
        }
        
        [field: System.NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        
        public virtual IList GetCollection(string key) {
            return SddHelper.GetCollection(this, this.collectionDictionary, key);
        }
        
        public virtual void AddCollection(string key, IList collection) {
            if ((this.collectionDictionary.ContainsKey(key) == false)) {
                this.collectionDictionary.Add(key, collection);
            }
        }
        
        public virtual void NotifyPropertyChanged(string info) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        private Dictionary<string, IList> collectionDictionary = new Dictionary<string, IList>();
    }
    
    [Serializable()]
    [GeneratedCode("XsdGenerator", "1.1.0.1")]
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://xml.vendor.example/Dms/v01")]
    [System.ComponentModel.TypeDescriptionProvider(typeof(SddHyperTypeDescriptionProvider))]
    public class Prioritaet : IDataObject, INotifyPropertyChanged, IPrioritaet {
        
        private string idField;
        
        private string descriptionField;
        
        private IDataObject _parent;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.idField;
            }
            set {
                if ((value != this.ID)) {
                    this.idField = value;
                    this.NotifyPropertyChanged("ID");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                if ((value != this.Description)) {
                    this.descriptionField = value;
                    this.NotifyPropertyChanged("Description");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public virtual IDataObject Parent {
            get {
                return this._parent;
            }
            set {
                this._parent = value;
            }
        }
        
        [field: System.NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        
        public virtual IList GetCollection(string key) {
            return SddHelper.GetCollection(this, this.collectionDictionary, key);
        }
        
        public virtual void AddCollection(string key, IList collection) {
            if ((this.collectionDictionary.ContainsKey(key) == false)) {
                this.collectionDictionary.Add(key, collection);
            }
        }
        
        public virtual void NotifyPropertyChanged(string info) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        private Dictionary<string, IList> collectionDictionary = new Dictionary<string, IList>();
    }
    
    [Serializable()]
    [GeneratedCode("XsdGenerator", "1.1.0.1")]
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://xml.vendor.example/Dms/v01")]
    [System.ComponentModel.TypeDescriptionProvider(typeof(SddHyperTypeDescriptionProvider))]
    public class Fundstelle : IDataObject, INotifyPropertyChanged, IFundstelle {
        
        private string idField;
        
        private string descriptionField;
        
        private IDataObject _parent;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string ID {
            get {
                return this.idField;
            }
            set {
                if ((value != this.ID)) {
                    this.idField = value;
                    this.NotifyPropertyChanged("ID");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                if ((value != this.Description)) {
                    this.descriptionField = value;
                    this.NotifyPropertyChanged("Description");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public virtual IDataObject Parent {
            get {
                return this._parent;
            }
            set {
                this._parent = value;
            }
        }
        
        [field: System.NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        
        public virtual IList GetCollection(string key) {
            return SddHelper.GetCollection(this, this.collectionDictionary, key);
        }
        
        public virtual void AddCollection(string key, IList collection) {
            if ((this.collectionDictionary.ContainsKey(key) == false)) {
                this.collectionDictionary.Add(key, collection);
            }
        }
        
        public virtual void NotifyPropertyChanged(string info) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        private Dictionary<string, IList> collectionDictionary = new Dictionary<string, IList>();
    }
    
    [Serializable()]
    [GeneratedCode("XsdGenerator", "1.1.0.1")]
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://xml.vendor.example/Dms/v01")]
    [System.ComponentModel.TypeDescriptionProvider(typeof(SddHyperTypeDescriptionProvider))]
    [XmlSerializerAssembly()]
    public class ACL : IDataObject, INotifyPropertyChanged, IZugriffsliste {
        
        private string idField;
        
        private string descriptionField;
        
        private IDataObject _parent;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string ID {
            get {
                return this.idField;
            }
            set {
                if ((value != this.ID)) {
                    this.idField = value;
                    this.NotifyPropertyChanged("ID");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                if ((value != this.Description)) {
                    this.descriptionField = value;
                    this.NotifyPropertyChanged("Description");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public virtual IDataObject Parent {
            get {
                return this._parent;
            }
            set {
                this._parent = value;
            }
        }
        
        [field: System.NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        
        public virtual IList GetCollection(string key) {
            return SddHelper.GetCollection(this, this.collectionDictionary, key);
        }
        
        public virtual void AddCollection(string key, IList collection) {
            if ((this.collectionDictionary.ContainsKey(key) == false)) {
                this.collectionDictionary.Add(key, collection);
            }
        }
        
        public virtual void NotifyPropertyChanged(string info) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        private Dictionary<string, IList> collectionDictionary = new Dictionary<string, IList>();
    }
    
    [Serializable()]
    [GeneratedCode("XsdGenerator", "1.1.0.1")]
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://xml.vendor.example/Dms/v01")]
    [System.ComponentModel.TypeDescriptionProvider(typeof(SddHyperTypeDescriptionProvider))]
    [XmlSerializerAssembly()]
    public class Betreff : IDataObject, INotifyPropertyChanged, IBetreff {
        
        private string idField;
        
        private string descriptionField;
        
        private IDataObject _parent;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.idField;
            }
            set {
                if ((value != this.ID)) {
                    this.idField = value;
                    this.NotifyPropertyChanged("ID");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                if ((value != this.Description)) {
                    this.descriptionField = value;
                    this.NotifyPropertyChanged("Description");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public virtual IDataObject Parent {
            get {
                return this._parent;
            }
            set {
                this._parent = value;
            }
        }
        
        [field: System.NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        
        public virtual IList GetCollection(string key) {
            return SddHelper.GetCollection(this, this.collectionDictionary, key);
        }
        
        public virtual void AddCollection(string key, IList collection) {
            if ((this.collectionDictionary.ContainsKey(key) == false)) {
                this.collectionDictionary.Add(key, collection);
            }
        }
        
        public virtual void NotifyPropertyChanged(string info) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        private Dictionary<string, IList> collectionDictionary = new Dictionary<string, IList>();
    }
    
    [Serializable()]
    [GeneratedCode("XsdGenerator", "1.1.0.1")]
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://xml.vendor.example/Dms/v01")]
    [System.ComponentModel.TypeDescriptionProvider(typeof(SddHyperTypeDescriptionProvider))]
    [XmlSerializerAssembly()]
    public class BetreffKnigge : IDataObject, INotifyPropertyChanged, PeldeRel.DocTrayPlugIn.Data.IBetreffKnigge {
        
        private string sortOrder;
        
        private string idField;
        
        private string descriptionField;
        
        private string area_DescriptionField;
        
        private string area_IDField;
        
        private string folder_DescriptionField;
        
        private string folder_IDField;
        
        private string register_DescriptionField;
        
        private string register_IDField;
        
        private string inboundCommunication_SenderNameField;
        
        private string inboundCommunication_DocumentTypeField;
        
        private string inboundCommunication_DocumentTypeNumberField;
        
        private bool inboundCommunication_StatusField;
        
        private bool inboundCommunication_StatusFieldSpecified;
        
        private string outboundCommunication_SenderNameField;
        
        private string outboundCommunication_DocumentTypeField;
        
        private string outboundCommunication_DocumentTypeNumberField;
        
        private bool outboundCommunication_StatusField;
        
        private bool outboundCommunication_StatusFieldSpecified;
        
        private bool lawfile_CheckField;
        
        private bool lawfile_CheckFieldSpecified;
        
        private string topicExtensionField;
        
        private string formatRulesField;
        
        private string recordStateName;
        
        private string responsibleEmployeeName;
        
        private string noticeEmployee;
        
        private string priorityName;
        
        private string clientName;
        
        private IDataObject _parent;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SortOrder {
            get {
                return this.sortOrder;
            }
            set {
                if ((value != this.SortOrder)) {
                    this.sortOrder = value;
                    this.NotifyPropertyChanged("SortOrder");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.idField;
            }
            set {
                if ((value != this.ID)) {
                    this.idField = value;
                    this.NotifyPropertyChanged("ID");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                if ((value != this.Description)) {
                    this.descriptionField = value;
                    this.NotifyPropertyChanged("Description");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Area_Description {
            get {
                return this.area_DescriptionField;
            }
            set {
                if ((value != this.Area_Description)) {
                    this.area_DescriptionField = value;
                    this.NotifyPropertyChanged("Area_Description");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Area_ID {
            get {
                return this.area_IDField;
            }
            set {
                if ((value != this.Area_ID)) {
                    this.area_IDField = value;
                    this.NotifyPropertyChanged("Area_ID");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Folder_Description {
            get {
                return this.folder_DescriptionField;
            }
            set {
                if ((value != this.Folder_Description)) {
                    this.folder_DescriptionField = value;
                    this.NotifyPropertyChanged("Folder_Description");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Folder_ID {
            get {
                return this.folder_IDField;
            }
            set {
                if ((value != this.Folder_ID)) {
                    this.folder_IDField = value;
                    this.NotifyPropertyChanged("Folder_ID");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Register_Description {
            get {
                return this.register_DescriptionField;
            }
            set {
                if ((value != this.Register_Description)) {
                    this.register_DescriptionField = value;
                    this.NotifyPropertyChanged("Register_Description");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Register_ID {
            get {
                return this.register_IDField;
            }
            set {
                if ((value != this.Register_ID)) {
                    this.register_IDField = value;
                    this.NotifyPropertyChanged("Register_ID");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string InboundCommunication_SenderName {
            get {
                return this.inboundCommunication_SenderNameField;
            }
            set {
                if ((value != this.InboundCommunication_SenderName)) {
                    this.inboundCommunication_SenderNameField = value;
                    this.NotifyPropertyChanged("InboundCommunication_SenderName");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string InboundCommunication_DocumentType {
            get {
                return this.inboundCommunication_DocumentTypeField;
            }
            set {
                if ((value != this.InboundCommunication_DocumentType)) {
                    this.inboundCommunication_DocumentTypeField = value;
                    this.NotifyPropertyChanged("InboundCommunication_DocumentType");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string InboundCommunication_DocumentTypeNumber {
            get {
                return this.inboundCommunication_DocumentTypeNumberField;
            }
            set {
                if ((value != this.InboundCommunication_DocumentTypeNumber)) {
                    this.inboundCommunication_DocumentTypeNumberField = value;
                    this.NotifyPropertyChanged("InboundCommunication_DocumentTypeNumber");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool InboundCommunication_Status {
            get {
                return this.inboundCommunication_StatusField;
            }
            set {
                if ((value != this.InboundCommunication_Status)) {
                    this.inboundCommunication_StatusField = value;
                    this.NotifyPropertyChanged("InboundCommunication_Status");
                }
                this.InboundCommunication_StatusSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InboundCommunication_StatusSpecified {
            get {
                return this.inboundCommunication_StatusFieldSpecified;
            }
            set {
                this.inboundCommunication_StatusFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OutboundCommunication_SenderName {
            get {
                return this.outboundCommunication_SenderNameField;
            }
            set {
                if ((value != this.OutboundCommunication_SenderName)) {
                    this.outboundCommunication_SenderNameField = value;
                    this.NotifyPropertyChanged("OutboundCommunication_SenderName");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OutboundCommunication_DocumentType {
            get {
                return this.outboundCommunication_DocumentTypeField;
            }
            set {
                if ((value != this.OutboundCommunication_DocumentType)) {
                    this.outboundCommunication_DocumentTypeField = value;
                    this.NotifyPropertyChanged("OutboundCommunication_DocumentType");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string OutboundCommunication_DocumentTypeNumber {
            get {
                return this.outboundCommunication_DocumentTypeNumberField;
            }
            set {
                if ((value != this.OutboundCommunication_DocumentTypeNumber)) {
                    this.outboundCommunication_DocumentTypeNumberField = value;
                    this.NotifyPropertyChanged("OutboundCommunication_DocumentTypeNumber");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool OutboundCommunication_Status {
            get {
                return this.outboundCommunication_StatusField;
            }
            set {
                if ((value != this.OutboundCommunication_Status)) {
                    this.outboundCommunication_StatusField = value;
                    this.NotifyPropertyChanged("OutboundCommunication_Status");
                }
                this.OutboundCommunication_StatusSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OutboundCommunication_StatusSpecified {
            get {
                return this.outboundCommunication_StatusFieldSpecified;
            }
            set {
                this.outboundCommunication_StatusFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Lawfile_Check {
            get {
                return this.lawfile_CheckField;
            }
            set {
                if ((value != this.Lawfile_Check)) {
                    this.lawfile_CheckField = value;
                    this.NotifyPropertyChanged("Lawfile_Check");
                }
                this.Lawfile_CheckSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Lawfile_CheckSpecified {
            get {
                return this.lawfile_CheckFieldSpecified;
            }
            set {
                this.lawfile_CheckFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TopicExtension {
            get {
                return this.topicExtensionField;
            }
            set {
                if ((value != this.TopicExtension)) {
                    this.topicExtensionField = value;
                    this.NotifyPropertyChanged("TopicExtension");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FormatRules {
            get {
                return this.formatRulesField;
            }
            set {
                if ((value != this.FormatRules)) {
                    this.formatRulesField = value;
                    this.NotifyPropertyChanged("FormatRules");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RecordStateName {
            get {
                return this.recordStateName;
            }
            set {
                if ((value != this.RecordStateName)) {
                    this.recordStateName = value;
                    this.NotifyPropertyChanged("RecordStateName");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ResponsibleEmployeeName {
            get {
                return this.responsibleEmployeeName;
            }
            set {
                if ((value != this.ResponsibleEmployeeName)) {
                    this.responsibleEmployeeName = value;
                    this.NotifyPropertyChanged("ResponsibleEmployeeName");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NoticeEmployee {
            get {
                return this.noticeEmployee;
            }
            set {
                if ((value != this.NoticeEmployee)) {
                    this.noticeEmployee = value;
                    this.NotifyPropertyChanged("NoticeEmployee");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PriorityName {
            get {
                return this.priorityName;
            }
            set {
                if ((value != this.PriorityName)) {
                    this.priorityName = value;
                    this.NotifyPropertyChanged("PriorityName");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ClientName {
            get {
                return this.clientName;
            }
            set {
                if ((value != this.ClientName)) {
                    this.clientName = value;
                    this.NotifyPropertyChanged("ClientName");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public virtual IDataObject Parent {
            get {
                return this._parent;
            }
            set {
                this._parent = value;
            }
        }
        
        [field: System.NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        
        public virtual IList GetCollection(string key) {
            return SddHelper.GetCollection(this, this.collectionDictionary, key);
        }
        
        public virtual void AddCollection(string key, IList collection) {
            if ((this.collectionDictionary.ContainsKey(key) == false)) {
                this.collectionDictionary.Add(key, collection);
            }
        }
        
        public virtual void NotifyPropertyChanged(string info) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        private Dictionary<string, IList> collectionDictionary = new Dictionary<string, IList>();

        #region other members

        public string DisplayDescription
        {
            get
            {
                return this.Description;
            }
        }
        
        public Presentation.MailType MailAction
        {
            get
            {
                if (InboundCommunication_Status)
                    return PeldeRel.DocTrayPlugIn.Presentation.MailType.Receive;
                if (OutboundCommunication_Status)
                    return PeldeRel.DocTrayPlugIn.Presentation.MailType.Send;
                return PeldeRel.DocTrayPlugIn.Presentation.MailType.None;
            }
        }

        public override string ToString()
        {
            return string.Format("{0}: ID={1};Description={2}",
                this.GetType().Name, this.ID, this.Description);
        }
        #endregion
    }
    
    [Serializable()]
    [GeneratedCode("XsdGenerator", "1.1.0.1")]
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://xml.vendor.example/Dms/v01")]
    [System.ComponentModel.TypeDescriptionProvider(typeof(SddHyperTypeDescriptionProvider))]
    [XmlSerializerAssembly()]
    public class Mandant : IDataObject, INotifyPropertyChanged, IMandant {
        
        private string idField;
        
        private string numberField;
        
        private string descriptionField;
        
        private string responsibilityField;
        
        private IDataObject _parent;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string ID {
            get {
                return this.idField;
            }
            set {
                if ((value != this.ID)) {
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
                if ((value != this.Number)) {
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
                if ((value != this.Description)) {
                    this.descriptionField = value;
                    this.NotifyPropertyChanged("Description");
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Responsibility {
            get {
                return this.responsibilityField;
            }
            set {
                if ((value != this.Responsibility)) {
                    this.responsibilityField = value;
                    this.NotifyPropertyChanged("Responsibility");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public virtual IDataObject Parent {
            get {
                return this._parent;
            }
            set {
                this._parent = value;
            }
        }
        
        [field: System.NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        
        public virtual IList GetCollection(string key) {
            return SddHelper.GetCollection(this, this.collectionDictionary, key);
        }
        
        public virtual void AddCollection(string key, IList collection) {
            if ((this.collectionDictionary.ContainsKey(key) == false)) {
                this.collectionDictionary.Add(key, collection);
            }
        }
        
        public virtual void NotifyPropertyChanged(string info) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        private Dictionary<string, IList> collectionDictionary = new Dictionary<string, IList>();
    }
}
