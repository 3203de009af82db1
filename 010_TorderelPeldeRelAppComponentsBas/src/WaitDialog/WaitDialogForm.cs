/*
 * The wait dialog: a status line, an optional sub-status line, a progress bar (stepped up to its
 * maximum, or running without end when there is none) and, where the run may be cancelled, a
 * button that cancels its token. Values set from the caller's thread are handed to the dialog's
 * thread.
 */
namespace Torderel.PeldeRel.AppComponents.Base.Services.WaitDialog
{
    using System;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;

    internal sealed class WaitDialogForm : Form, IWaitDialogInOwnThread
    {
        private readonly Label _status = new Label { Dock = DockStyle.Top, Height = 24 };
        private readonly Label _subStatus = new Label { Dock = DockStyle.Top, Height = 24 };
        private readonly ProgressBar _progress = new ProgressBar { Dock = DockStyle.Top, Height = 20 };
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
        private readonly ManualResetEvent _closed = new ManualResetEvent(false);
        private int _currentStep;

        private WaitDialogForm(bool topMost, bool cancelable, string caption, string text, int maximum, bool showSubStatusText)
        {
            Text = caption ?? string.Empty;
            TopMost = topMost;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, cancelable ? 110 : 80);
            MaximumSteps = maximum;
            _status.Text = text;
            _subStatus.Visible = showSubStatusText;
            if (maximum > 0)
                _progress.Maximum = maximum;
            else
                _progress.Style = ProgressBarStyle.Marquee;
            if (cancelable)
            {
                var cancel = new Button { Text = "Abbrechen", Dock = DockStyle.Bottom };
                cancel.Click += (sender, e) => _cancellation.Cancel();
                Controls.Add(cancel);
            }
            Controls.Add(_progress);
            Controls.Add(_subStatus);
            Controls.Add(_status);
        }

        public string StatusText
        {
            get { return _status.Text; }
            set { OnDialogThread(() => _status.Text = value); }
        }

        public string SubStatusText
        {
            get { return _subStatus.Text; }
            set { OnDialogThread(() => _subStatus.Text = value); }
        }

        public int CurrentStep
        {
            get { return _currentStep; }
            set
            {
                _currentStep = value;
                OnDialogThread(() => _progress.Value = Math.Max(_progress.Minimum, Math.Min(_progress.Maximum, value)));
            }
        }

        public int MaximumSteps { get; private set; }

        public CancellationToken CancellationToken
        {
            get { return _cancellation.Token; }
        }

        void IWaitDialog.Close()
        {
            _closed.Set();
            OnDialogThread(Close);
        }

        /// <summary>
        /// Creates and runs the dialog on a thread of its own, as a window belongs to the thread that creates
        /// it; it shows once the delay has passed without a close.
        /// </summary>
        internal static WaitDialogForm Start(bool topMost, bool cancelable, int showDelay, string caption, string text, int maximum, bool showSubStatusText)
        {
            WaitDialogForm dialog = null;
            var created = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                dialog = new WaitDialogForm(topMost, cancelable, caption, text, maximum, showSubStatusText);
                dialog.CreateHandle();
                created.Set();
                if (!dialog._closed.WaitOne(Math.Max(0, showDelay)))
                    Application.Run(dialog);
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            created.WaitOne();
            return dialog;
        }

        private void OnDialogThread(Action action)
        {
            if (IsHandleCreated && InvokeRequired)
            {
                try { BeginInvoke(action); }
                catch (InvalidOperationException) { }
            }
            else
            {
                action();
            }
        }
    }
}
