namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
using System.Collections.Generic;
using System;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XsdGenerator", "1.1.0.0")]
    public class BoDokuStatusCollection : System.ComponentModel.BindingList<BoDokuStatus>, Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject
    {
        private System.Collections.Generic.Dictionary<string, System.Collections.IList> collectionDictionary = new System.Collections.Generic.Dictionary<string, System.Collections.IList>();

        /// <remarks/>
        public System.Type ElementType { get { return typeof(BoDokuStatus); } }

        /// <remarks/>
        public new BoDokuStatus this[int idx]
        {
            get { return this.Items[idx]; }
            set
            {
                base[idx] = value;
                if (value != null) value.Parent = this;
            }
        }

        #region IDataObject Members

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public virtual Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject Parent 
        {
            get { return _parent; }
            set 
            {
                _parent = value;
                _parent.AddCollection(this.ElementType.ToString(), this);
            }
        }

        Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject _parent;

        public virtual System.Collections.IList GetCollection(string key)
        {
           return SddHelper.GetCollection(this, collectionDictionary, key);
        }

        public virtual void AddCollection(string key, System.Collections.IList collection)
        {
            if (!collectionDictionary.ContainsKey(key))
            {
                collectionDictionary.Add(key, collection);
            }
        }
        #endregion

    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XsdGenerator", "1.1.0.0")]
    public class DokuStatusCollection : System.ComponentModel.BindingList<DokuStatus>, Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject
    {
        private System.Collections.Generic.Dictionary<string, System.Collections.IList> collectionDictionary = new System.Collections.Generic.Dictionary<string, System.Collections.IList>();

        /// <remarks/>
        public System.Type ElementType { get { return typeof(DokuStatus); } }

        /// <remarks/>
        public new DokuStatus this[int idx]
        {
            get { return this.Items[idx]; }
            set
            {
                base[idx] = value;
                if (value != null) value.Parent = this;
            }
        }

        #region IDataObject Members

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public virtual Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject Parent 
        {
            get { return _parent; }
            set 
            {
                _parent = value;
                _parent.AddCollection(this.ElementType.ToString(), this);
            }
        }

        Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject _parent;

        public virtual System.Collections.IList GetCollection(string key)
        {
           return SddHelper.GetCollection(this, collectionDictionary, key);
        }

        public virtual void AddCollection(string key, System.Collections.IList collection)
        {
            if (!collectionDictionary.ContainsKey(key))
            {
                collectionDictionary.Add(key, collection);
            }
        }
        #endregion

    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XsdGenerator", "1.1.0.0")]
    public class BereichCollection : System.ComponentModel.BindingList<Bereich>, Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject
    {
        private System.Collections.Generic.Dictionary<string, System.Collections.IList> collectionDictionary = new System.Collections.Generic.Dictionary<string, System.Collections.IList>();

        /// <remarks/>
        public System.Type ElementType { get { return typeof(Bereich); } }

        /// <remarks/>
        public new Bereich this[int idx]
        {
            get { return this.Items[idx]; }
            set
            {
                base[idx] = value;
                if (value != null) value.Parent = this;
            }
        }

        #region IDataObject Members

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public virtual Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject Parent 
        {
            get { return _parent; }
            set 
            {
                _parent = value;
                _parent.AddCollection(this.ElementType.ToString(), this);
            }
        }

        Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject _parent;

        public virtual System.Collections.IList GetCollection(string key)
        {
           return SddHelper.GetCollection(this, collectionDictionary, key);
        }

        public virtual void AddCollection(string key, System.Collections.IList collection)
        {
            if (!collectionDictionary.ContainsKey(key))
            {
                collectionDictionary.Add(key, collection);
            }
        }
        #endregion

    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XsdGenerator", "1.1.0.0")]
    public class OrdnerCollection : System.ComponentModel.BindingList<Ordner>, Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject
    {
        private System.Collections.Generic.Dictionary<string, System.Collections.IList> collectionDictionary = new System.Collections.Generic.Dictionary<string, System.Collections.IList>();

        /// <remarks/>
        public System.Type ElementType { get { return typeof(Ordner); } }

        /// <remarks/>
        public new Ordner this[int idx]
        {
            get { return this.Items[idx]; }
            set
            {
                base[idx] = value;
                if (value != null) value.Parent = this;
            }
        }

        #region IDataObject Members

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public virtual Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject Parent 
        {
            get { return _parent; }
            set 
            {
                _parent = value;
                _parent.AddCollection(this.ElementType.ToString(), this);
            }
        }

        Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject _parent;

        public virtual System.Collections.IList GetCollection(string key)
        {
           return SddHelper.GetCollection(this, collectionDictionary, key);
        }

        public virtual void AddCollection(string key, System.Collections.IList collection)
        {
            if (!collectionDictionary.ContainsKey(key))
            {
                collectionDictionary.Add(key, collection);
            }
        }
        #endregion

    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XsdGenerator", "1.1.0.0")]
    public class RegisterCollection : System.ComponentModel.BindingList<Register>, Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject
    {
        private System.Collections.Generic.Dictionary<string, System.Collections.IList> collectionDictionary = new System.Collections.Generic.Dictionary<string, System.Collections.IList>();

        /// <remarks/>
        public System.Type ElementType { get { return typeof(Register); } }

        /// <remarks/>
        public new Register this[int idx]
        {
            get { return this.Items[idx]; }
            set
            {
                base[idx] = value;
                if (value != null) value.Parent = this;
            }
        }

        #region IDataObject Members

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public virtual Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject Parent 
        {
            get { return _parent; }
            set 
            {
                _parent = value;
                _parent.AddCollection(this.ElementType.ToString(), this);
            }
        }

        Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject _parent;

        public virtual System.Collections.IList GetCollection(string key)
        {
           return SddHelper.GetCollection(this, collectionDictionary, key);
        }

        public virtual void AddCollection(string key, System.Collections.IList collection)
        {
            if (!collectionDictionary.ContainsKey(key))
            {
                collectionDictionary.Add(key, collection);
            }
        }
        #endregion

    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XsdGenerator", "1.1.0.0")]
    public class BelegStatusCollection : System.ComponentModel.BindingList<BelegStatus>, Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject
    {
        private System.Collections.Generic.Dictionary<string, System.Collections.IList> collectionDictionary = new System.Collections.Generic.Dictionary<string, System.Collections.IList>();

        /// <remarks/>
        public System.Type ElementType { get { return typeof(BelegStatus); } }

        /// <remarks/>
        public new BelegStatus this[int idx]
        {
            get { return this.Items[idx]; }
            set
            {
                base[idx] = value;
                if (value != null) value.Parent = this;
            }
        }

        #region IDataObject Members

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public virtual Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject Parent 
        {
            get { return _parent; }
            set 
            {
                _parent = value;
                _parent.AddCollection(this.ElementType.ToString(), this);
            }
        }

        Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject _parent;

        public virtual System.Collections.IList GetCollection(string key)
        {
           return SddHelper.GetCollection(this, collectionDictionary, key);
        }

        public virtual void AddCollection(string key, System.Collections.IList collection)
        {
            if (!collectionDictionary.ContainsKey(key))
            {
                collectionDictionary.Add(key, collection);
            }
        }
        #endregion

    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XsdGenerator", "1.1.0.0")]
    public class VertragStatusCollection : System.ComponentModel.BindingList<VertragStatus>, Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject
    {
        private System.Collections.Generic.Dictionary<string, System.Collections.IList> collectionDictionary = new System.Collections.Generic.Dictionary<string, System.Collections.IList>();

        /// <remarks/>
        public System.Type ElementType { get { return typeof(VertragStatus); } }

        /// <remarks/>
        public new VertragStatus this[int idx]
        {
            get { return this.Items[idx]; }
            set
            {
                base[idx] = value;
                if (value != null) value.Parent = this;
            }
        }

        #region IDataObject Members

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public virtual Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject Parent 
        {
            get { return _parent; }
            set 
            {
                _parent = value;
                _parent.AddCollection(this.ElementType.ToString(), this);
            }
        }

        Torderel.Sdd.BusinessCore.Interfaces.DataObjects.IDataObject _parent;

        public virtual System.Collections.IList GetCollection(string key)
        {
           return SddHelper.GetCollection(this, collectionDictionary, key);
        }

        public virtual void AddCollection(string key, System.Collections.IList collection)
        {
            if (!collectionDictionary.ContainsKey(key))
            {
                collectionDictionary.Add(key, collection);
            }
        }
        #endregion

    }
}
