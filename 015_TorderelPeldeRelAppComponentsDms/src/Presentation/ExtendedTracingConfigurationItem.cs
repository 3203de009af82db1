/*
 * Shows one traced component as a settings row. The constructor copies an
 * ExtendedTracingComponentItem into a checkbox, a name label, a level combo and a log-path link,
 * and each control's change handler re-raises a public event carrying the new value. Every event
 * uses the item's ComponentNumber as sender, so one subscriber can serve many rows and tell them
 * apart by sender. The Reset methods and RunAdvanced write into the same controls, so any
 * notifications they cause reach subscribers the same way user edits do.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Business;

namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Presentation
{
    public partial class ExtendedTracingConfigurationItem : UserControl
    {
        /// <summary>
        /// Holds the initial values and the ComponentNumber sent with every event; it is set only
        /// in the constructor.
        /// </summary>
        private ExtendedTracingComponentItem TracingComponentItem { get; set; }

        public ExtendedTracingConfigurationItem(ExtendedTracingComponentItem item)
        {
            this.InitializeComponent();

            // The combo holds these six fixed names, and the item's level string is applied
            // afterwards as Text.
            this.ComboTracingLevel.Items.Add("None");
            this.ComboTracingLevel.Items.Add("Critical");
            this.ComboTracingLevel.Items.Add("Error");
            this.ComboTracingLevel.Items.Add("Warning");
            this.ComboTracingLevel.Items.Add("Information");
            this.ComboTracingLevel.Items.Add("Verbose");

            this.TracingComponentItem = item;
            // Subscribers can only attach after the constructor returns, so these assignments
            // reach no event handlers.
            this.CheckTraceActive.Checked = item.IsTraceActive;
            this.LabelName.Text = item.DisplayName;
            this.LinkLogPath.TextContent = item.LogPath;
            this.ComboTracingLevel.Text = item.TraceLevel;
            // Without an existing log path all four inputs are disabled, and only LabelName is
            // left as it is.
            if (!item.IsLogPathExists)
            {
                this.CheckTraceActive.Enabled = false;
                this.ComboTracingLevel.Enabled = false;
                this.LinkLogPath.Enabled = false;
                this.CheckFirstChanceExp.Enabled = false;
            }
        }

        public event EventHandler<Framework.EventModel.DataEventArgs<string>> OnTracingLevelChanged;

        public event EventHandler<Framework.EventModel.DataEventArgs<bool>> OnTracingActivityChanged;

        public event EventHandler<Framework.EventModel.DataEventArgs<bool>> OnExceptionTracingActivityChanged;

        public event EventHandler<EventArgs> OnLogPathLinkClicked;

        /// <summary>
        /// The first-chance checkbox starts hidden. It appears only after this call and only when
        /// the item reports it as available; otherwise nothing changes.
        /// </summary>
        public void RunAdvanced()
        {
            if (this.TracingComponentItem.IsFirstChanceExpAvaiable)
            {
                this.CheckFirstChanceExp.Visible = true;
                this.CheckFirstChanceExp.Checked = this.TracingComponentItem.IsFirstChanceExpActive;
            }
        }

        public void ResetEnabledFlag(bool enabled)
        {
            this.CheckTraceActive.Checked = enabled;
        }

        public void ResetTraceLevel(string level)
        {
            this.ComboTracingLevel.Text = level;
        }

        public void ResetFirstChanceExpEnabledFlag(bool enabled)
        {
            this.CheckFirstChanceExp.Checked = enabled;
        }

        #region UI-Events

        private void CheckTraceActive_CheckedChanged(object sender, EventArgs e)
        {
            // Copying the delegate before the null test means an unsubscribe between the test and
            // the call cannot leave a null to invoke.
            var handler = this.OnTracingActivityChanged;
            if (handler != null)
            {
                var args = new Framework.EventModel.DataEventArgs<bool>(this.CheckTraceActive.Checked);
                handler(this.TracingComponentItem.ComponentNumber, args);
            }
        }

        private void ComboTracingLevel_SelectedItemChanged(object sender, EventArgs e)
        {
            var handler = this.OnTracingLevelChanged;
            if (handler != null)
            {
                // Sends the combo's Text rather than its selected item.
                var args = new Framework.EventModel.DataEventArgs<string>(this.ComboTracingLevel.Text);
                handler(this.TracingComponentItem.ComponentNumber, args);
            }
        }

        private void LinkLogPath_LinkClicked(object sender, EventArgs e)
        {
            var handler = this.OnLogPathLinkClicked;
            if (handler != null)
            {
                var args = new EventArgs();
                handler(this.TracingComponentItem.ComponentNumber, args);
            }
        }

        private void CheckFirstChanceExp_CheckedChanged(object sender, EventArgs e)
        {
            var handler = this.OnExceptionTracingActivityChanged;
            if (handler != null)
            {
                var args = new Framework.EventModel.DataEventArgs<bool>(this.CheckFirstChanceExp.Checked);
                handler(this.TracingComponentItem.ComponentNumber, args);
            }
        }
        #endregion
    }
}
