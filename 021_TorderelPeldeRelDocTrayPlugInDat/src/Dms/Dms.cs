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
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.torderel.de/Dms/v01")]
    [XmlRootAttribute(Namespace="http://xml.torderel.de/Dms/v01", IsNullable=false)]
    public partial class Dms : IDataObject, INotifyPropertyChanged
    {
        private BoDokuStatusCollection boDokuStatusField;

        private DokuStatusCollection dokuStatusField;

        private BereichCollection bereichField;

        private OrdnerCollection ordnerField;

        private RegisterCollection registerField;

        private BelegStatusCollection belegStatusField;

        private VertragStatusCollection vertragStatusField;

        private VorgangCollection vorgangField;

        private ProjektCollection projektField;

        private AuftragsakteCollection auftragsakteField;

        private AuftragCollection auftragField;

        private MandantCollection mandantField;

        private MandantBoVorbelegungCollection mandantBoVorbelegungField;

        private BusinessPartnerCollection businessPartnerField;

        private BusinessPartnerTypeCollection businessPartnerTypeField;

        private SachkontoCollection sachkontoField;

        private ArtikelCollection artikelField;

        private Kost1Collection kost1Field;

        private Kost2Collection kost2Field;

        private BetreffKniggeCollection betreffKniggeField;

        private BetreffCollection betreffField;

        private ACLCollection aCLField;

        private PersonalCollection personalField;

        private BenutzerCollection benutzerField;

        private BoBenutzerCollection boBenutzerField;

        private AktenzeichenCollection aktenzeichenField;

        private EreignisCollection ereignisField;

        private LehrgangCollection lehrgangField;

        private PersonCollection personField;

        private PrioritaetCollection prioritaetField;

        private FundstelleCollection fundstelleField;
        
        private IDataObject _parent;

        public BoDokuStatusCollection BoDokuStatus
        {
            get
            {
                return this.boDokuStatusField;
            }
            set
            {
                this.boDokuStatusField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public DokuStatusCollection DokuStatus
        {
            get
            {
                return this.dokuStatusField;
            }
            set
            {
                this.dokuStatusField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public BereichCollection Bereich
        {
            get
            {
                return this.bereichField;
            }
            set
            {
                this.bereichField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }
        
        public OrdnerCollection Ordner
        {
            get
            {
                return this.ordnerField;
            }
            set
            {
                this.ordnerField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public RegisterCollection Register
        {
            get
            {
                return this.registerField;
            }
            set
            {
                this.registerField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public BelegStatusCollection BelegStatus
        {
            get
            {
                return this.belegStatusField;
            }
            set
            {
                this.belegStatusField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public VertragStatusCollection VertragStatus
        {
            get
            {
                return this.vertragStatusField;
            }
            set
            {
                this.vertragStatusField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }
        
        public VorgangCollection Vorgang
        {
            get
            {
                return this.vorgangField;
            }
            set
            {
                this.vorgangField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public ProjektCollection Projekt
        {
            get
            {
                return this.projektField;
            }
            set
            {
                this.projektField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public AuftragsakteCollection Auftragsakte
        {
            get
            {
                return this.auftragsakteField;
            }
            set
            {
                this.auftragsakteField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public AktenzeichenCollection Aktenzeichen
        {
            get
            {
                return this.aktenzeichenField;
            }
            set
            {
                this.aktenzeichenField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public EreignisCollection Ereignis
        {
            get
            {
                return this.ereignisField;
            }
            set
            {
                this.ereignisField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public LehrgangCollection Lehrgang
        {
            get
            {
                return this.lehrgangField;
            }
            set
            {
                this.lehrgangField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public PersonCollection Person
        {
            get
            {
                return this.personField;
            }
            set
            {
                this.personField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public PrioritaetCollection Prioritaet
        {
            get
            {
                return this.prioritaetField;
            }
            set
            {
                this.prioritaetField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public FundstelleCollection Fundstelle
        {
            get
            {
                return this.fundstelleField;
            }
            set
            {
                this.fundstelleField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public AuftragCollection Auftrag
        {
            get
            {
                return this.auftragField;
            }
            set
            {
                this.auftragField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public MandantCollection Mandant
        {
            get
            {
                return this.mandantField;
            }
            set
            {
                this.mandantField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public MandantBoVorbelegungCollection MandantBoVorbelegung
        {
            get
            {
                return this.mandantBoVorbelegungField;
            }
            set
            {
                this.mandantBoVorbelegungField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }
        
        public BusinessPartnerCollection BusinessPartner
        {
            get
            {
                return this.businessPartnerField;
            }
            set
            {
                this.businessPartnerField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public BusinessPartnerTypeCollection BusinessPartnerType
        {
            get
            {
                return this.businessPartnerTypeField;
            }
            set
            {
                this.businessPartnerTypeField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public SachkontoCollection Sachkonto
        {
            get
            {
                return this.sachkontoField;
            }
            set
            {
                this.sachkontoField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }
        
        public ArtikelCollection Artikel
        {
            get
            {
                return this.artikelField;
            }
            set
            {
                this.artikelField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public Kost1Collection Kost1
        {
            get
            {
                return this.kost1Field;
            }
            set
            {
                this.kost1Field = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public Kost2Collection Kost2
        {
            get
            {
                return this.kost2Field;
            }
            set
            {
                this.kost2Field = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public BetreffKniggeCollection BetreffKnigge
        {
            get
            {
                return this.betreffKniggeField;
            }
            set
            {
                this.betreffKniggeField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }
        
        public BetreffCollection Betreff
        {
            get
            {
                return this.betreffField;
            }
            set
            {
                this.betreffField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public ACLCollection ACL
        {
            get
            {
                return this.aCLField;
            }
            set
            {
                this.aCLField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public PersonalCollection Personal
        {
            get
            {
                return this.personalField;
            }
            set
            {
                this.personalField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        public BenutzerCollection Benutzer
        {
            get
            {
                return this.benutzerField;
            }
            set
            {
                this.benutzerField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }
        
        public BoBenutzerCollection BoBenutzer
        {
            get
            {
                return this.boBenutzerField;
            }
            set
            {
                this.boBenutzerField = value;
                if ((value != null))
                {
                    value.Parent = this;
                }
            }
        }

        [XmlIgnoreAttribute()]
        [BrowsableAttribute(false)]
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
