/*
 * Controller that keeps the currently active index mask presentation as shared state and looks up
 * the shell's command bar host. A state-changed handler running on the UI thread copies each new
 * state value into IndexMaskPresentation. The setter then raises PropertyChanged with the state
 * key as the name. CommandbarHost resolves the command bar manager from the WorkItem's services on
 * first access and caches the host, so WorkItem must be set before it is read.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.IndexMask
{
	using System.ComponentModel;

	using Torderel.Framework.EventModel;
	using Torderel.Framework.PresentationModel;
	using Torderel.Framework.PresentationModel.CommandBars;
	using Torderel.Framework.StateModel;
	using Torderel.Framework.Diagnostics;

	public sealed class IndexMaskController : Controller, INotifyPropertyChanged
	{
		#region Private Members

		private IIndexMaskPresentation indexMaskPresentation;
		private ICommandBarHost commandBarHost;

		#endregion

		#region Public Properties

		public ICommandBarHost CommandbarHost
		{
			get
			{
				using (IMethodTrace __tracer = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
				{
			// The lookup is repeated on every access for as long as GetHost returns null.
			if (commandBarHost == null)
			{
				ICommandBarManager commanBarManager = WorkItem.Services.Get<ICommandBarManager>();
				commandBarHost = commanBarManager.GetHost("PeldeRel.Dokumentekorb.CommandbarHost.Shell", WorkItem);
			}

			__tracer.SetMethodReturnValue(commandBarHost);
			return commandBarHost;
		}
			}
		}

		#endregion

		#region State Bindings

		[State("PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation")]
		public IIndexMaskPresentation IndexMaskPresentation
		{
			get
			{
				using (IMethodTrace __tracer = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
				{
					__tracer.SetMethodReturnValue(indexMaskPresentation);
					return indexMaskPresentation;
				}
			}
			set
			{
				using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
				{
					indexMaskPresentation = value;
					// The state key, not the C# property name, is passed as the name so that it
					// matches the key in the State attribute above.
					FirePropertyChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation");
				}
			}
		}

		#endregion


		#region StateChanged Methods

		[StateChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation", ThreadOption.UserInterface)]
		public void OnIndexMaskPresentationChanged(object sender, StateChangedEventArgs e)
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, sender, e))
			{
				// A null argument leaves the property unchanged, while a new value of another type
				// clears it to null.
				if (e != null)
				IndexMaskPresentation = e.NewValue as IIndexMaskPresentation;
			}
								}

		#endregion

		#region Private Helper

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Löst den PropertyChanged-Event aus, damit die StateBinding-Funktion wissen, auf welche
		/// Aktionen strukturell geachtet werden muss.
		/// </summary>
		/// <param name="propertyName">Statename</param>
		private void FirePropertyChanged(string propertyName)
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, propertyName))
			{
			// The handler is copied first so that a subscriber leaving between the null check and
			// the call cannot cause a null reference.
			PropertyChangedEventHandler propertyChanged = PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
				}
				}
			}

		#endregion
	}
}
