// Stand-in for Torderel.Framework (WinForms views): lets the data bindings of the views follow their sources' change notices under Mono.
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Forms
{
    /// <summary>
    /// Windows Forms reads a bound value again when its source tells of a change: a source that
    /// implements INotifyPropertyChanged, or the item of a BindingSource that raises ItemChanged.
    /// Mono's Windows Forms follows neither (only "&lt;Property&gt;Changed" events and resets), so
    /// for the controls of a view and of the controls added to it later, each binding is read
    /// again here: a binding to a BindingSource when any property of its current item changes (as
    /// .NET's currency manager reads all of the item's bindings again), a binding to an object when
    /// its own property changes.
    /// </summary>
    internal static class BindingChangeNotices
    {
        private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;
        private static readonly ConditionalWeakTable<object, object> Followed = new ConditionalWeakTable<object, object>();

        public static void Follow(Control control)
        {
            if (!IsMono || control == null || !FirstTime(control))
                return;
            control.ControlAdded += (sender, e) => Follow(e.Control);
            control.DataBindings.CollectionChanged += (sender, e) =>
            {
                if (e.Action == CollectionChangeAction.Add)
                    Follow(control, (Binding)e.Element);
            };
            foreach (Binding binding in control.DataBindings)
                Follow(control, binding);
            foreach (Control child in control.Controls)
                Follow(child);
        }

        private static void Follow(Control control, Binding binding)
        {
            if (binding == null || !FirstTime(binding))
                return;
            // While a modal window is open, Mono turns the Enabled of the other windows' controls off
            // (Windows disables those windows themselves), and a two-way binding of Enabled would
            // write that into its source: Enabled is only read from the source.
            if (binding.PropertyName == "Enabled")
                binding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
            var field = binding.BindingMemberInfo.BindingField;
            var source = binding.DataSource as BindingSource;
            var notifying = binding.DataSource as INotifyPropertyChanged;
            if (source != null)
            {
                ListChangedEventHandler handler = (sender, e) =>
                {
                    if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex == source.Position)
                        Read(control, binding);
                };
                source.ListChanged += handler;
                control.Disposed += (sender, e) => source.ListChanged -= handler;
            }
            else if (notifying != null && binding.BindingMemberInfo.BindingPath.Length == 0)
            {
                PropertyChangedEventHandler handler = (sender, e) =>
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == field)
                        Read(control, binding);
                };
                notifying.PropertyChanged += handler;
                control.Disposed += (sender, e) => notifying.PropertyChanged -= handler;
            }
        }

        private static void Read(Control control, Binding binding)
        {
            if (binding.IsBinding && control.DataBindings.Cast<Binding>().Contains(binding))
                binding.ReadValue();
        }

        private static bool FirstTime(object item)
        {
            object seen;
            if (Followed.TryGetValue(item, out seen))
                return false;
            Followed.Add(item, item);
            return true;
        }
    }
}
