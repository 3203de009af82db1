using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Drawing;
using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel;


/// <summary>
/// Simple implementation of IPresentation
/// </summary>
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Employee
{
	public sealed class GenericPresentation : IPresentation, IKeyedObject, ICloneable
	{
		#region IPresentation Members

		public object Clone()
		{
            using (IMethodTrace trace = Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.Clone", this, null))
            {
                GenericPresentation presentation = new GenericPresentation
                {
                    Hint = this.Hint,
                    Image = this.Image,
                    LargeImage = this.LargeImage,
                    ResourceDataHandlerRef = this.ResourceDataHandlerRef,
                    Text = this.Text,
                    Visible = this.Visible
                };

                Tracer.SetMethodReturnValue(trace, presentation);
                return presentation;
            }
        }

		private string hint;
		public string Hint
		{
			get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.get_Hint", this, null))
                {
                    Tracer.SetMethodReturnValue(trace, this.hint);
                    return this.hint;
                }
            }
			set
            {
                using (Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.set_Hint", this, value))
                {
                    this.hint = value;

                    if (this.PropertyChanged != null)
                    {
                        this.PropertyChanged(this, new PropertyChangedEventArgs("Hint"));
                    }
                }
            }
		}

		private Image image;
		public Image Image
		{
			get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.get_Image", this, null))
                {
                    Tracer.SetMethodReturnValue(trace, this.image);
                    return this.image;
                }
            }
			set
            {
                using (Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.set_Image", this, value))
                {
                    this.image = value;

                    if (this.PropertyChanged != null)
                    {
                        this.PropertyChanged(this, new PropertyChangedEventArgs("Image"));
                    }
                }
            }
		}

		private Image imageLarge;
		public Image LargeImage
		{
			get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.get_LargeImage", this, null))
                {
                    Tracer.SetMethodReturnValue(trace, this.imageLarge);
                    return this.imageLarge;
                }
            }
			set
            {
                using (Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.set_LargeImage", this, value))
                {
                    this.imageLarge = value;

                    if (this.PropertyChanged != null)
                    {
                        this.PropertyChanged(this, new PropertyChangedEventArgs("LargeImage"));
                    }
                }
            }
		}

		private string text;
		public string Text
		{
			get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.get_Text", this, null))
                {
                    Tracer.SetMethodReturnValue(trace, this.text);
                    return this.text;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.set_Text", this, value))
                {
                    this.text = value;

                    if (this.PropertyChanged != null)
                    {
                        this.PropertyChanged(this, new PropertyChangedEventArgs("Text"));
                    }
                }
            }
		}

        private bool visible = true;
		public bool Visible
		{
			get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.get_Visible", this, null))
                {
                    Tracer.SetMethodReturnValue(trace, this.visible);
                    return this.visible;
                }
            }
			set
            {
                using (Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.set_Visible", this, value))
                {
                    this.visible = value;

                    if (this.PropertyChanged != null)
                    {
                        this.PropertyChanged(this, new PropertyChangedEventArgs("Visible"));
                    }
                }
            }
		}

        public IPresentationBinding AddNewPresentationBinding(IPresentationAdapter presentationAdapter)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.AddNewPresentationBinding", this, presentationAdapter))
            {
                Tracer.SetMethodReturnValue(trace, null);
                return null;
            }
        }

        public IPresentationBinding AddNewPresentationBinding(object target, string targetPropertyName, string sourcePropertyName)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.AddNewPresentationBinding", this, target, targetPropertyName, sourcePropertyName))
            {
                Tracer.SetMethodReturnValue(trace, null);
                return null;
            }
        }

        public IPresentationBinding GetPresentationBinding(string key)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.GetPresentationBinding", this, key))
            {
                Tracer.SetMethodReturnValue(trace, null);
                return null;
            }
        }

        public IPresentationManager Manager
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.get_Manager", this, null))
                {
                    Tracer.SetMethodReturnValue(trace, null);
                    return null;
                }
            }
        }

        public ReadOnlyCollection<IPresentationBinding> PresentationBindings
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.get_PresentationBindings", this, null))
                {
                    Tracer.SetMethodReturnValue(trace, null);
                    return null;
                }
            }
        }

        public event EventHandler<PropertyChangedEventArgs> PropertyChanged;

        public void RemovePresentationBinding(string key)
        {
            using (Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.RemovePresentationBinding", this, key))
            {
            }
        }

        public void RemovePresentationBinding(IPresentationBinding presentationBindingToRemove)
        {
            using (Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.RemovePresentationBinding", this, presentationBindingToRemove))
            {
            }
        }

        public string ResourceDataHandlerRef { get; set; }

        public void Update()
        {
            // Do nothing, this presentation is static anyway.
        }

        public void UpdateResourceDataBinding()
        {
            // Do nothing, this presentation is static anyway.
        }

        #endregion

        #region IKeyedObject Members

        public string Key
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.get_Key", this, null))
                {
                    Tracer.SetMethodReturnValue(trace, string.Empty);
                    return string.Empty;
                }
            }
        }

        #endregion

        #region IPresentationManager Members

        public void Update(string resourceDataHandlerKey)
        {
            // Do nothing, this presentation is static anyway.
        }

        public void Update(string resourceDataHandlerKey, bool useFallback)
        {
            // Do nothing, this presentation is static anyway.
        }

        public void UpdateResourceDataBinding(string resourceDataHandlerKey)
        {
            // Do nothing, this presentation is static anyway.
        }

        public void UpdateResourceDataBinding(string resourceDataHandlerKey, bool useFallback)
        {
            using (Tracer.TraceMethod(Level.Debug, "Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation.UpdateResourceDataBinding", this, resourceDataHandlerKey, useFallback))
            {
            }
        }

        #endregion IPresentationManager Members
	}
}
