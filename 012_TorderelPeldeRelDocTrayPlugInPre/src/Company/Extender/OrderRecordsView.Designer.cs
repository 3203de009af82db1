namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
    partial class OrderRecordsView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flowLayoutOrderRecords = new System.Windows.Forms.FlowLayoutPanel();
            this.panelRecordNumber = new System.Windows.Forms.Panel();
            this.txtRecordNumber = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.panelRecordDate = new System.Windows.Forms.Panel();
            this.dtRecordDate = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.flowLayoutOrderRecords.SuspendLayout();
            this.panelRecordNumber.SuspendLayout();
            this.panelRecordDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutOrderRecords
            // 
            this.flowLayoutOrderRecords.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutOrderRecords.Controls.Add(this.panelRecordNumber);
            this.flowLayoutOrderRecords.Controls.Add(this.panelRecordDate);
            this.flowLayoutOrderRecords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutOrderRecords.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutOrderRecords.Name = "flowLayoutOrderRecords";
            this.presentationProvider.SetPresentationKey(this.flowLayoutOrderRecords, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.flowLayoutOrderRecords, null);
            this.flowLayoutOrderRecords.Size = new System.Drawing.Size(498, 495);
            this.flowLayoutOrderRecords.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.flowLayoutOrderRecords, true);
            this.presentationProvider.SetUseText(this.flowLayoutOrderRecords, true);
            this.presentationProvider.SetUseToolTip(this.flowLayoutOrderRecords, true);
            // 
            // panelRecordNumber
            // 
            this.panelRecordNumber.Controls.Add(this.txtRecordNumber);
            this.panelRecordNumber.Location = new System.Drawing.Point(0, 0);
            this.panelRecordNumber.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelRecordNumber.Name = "panelRecordNumber";
            this.presentationProvider.SetPresentationKey(this.panelRecordNumber, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelRecordNumber, null);
            this.panelRecordNumber.Size = new System.Drawing.Size(498, 23);
            this.panelRecordNumber.TabIndex = 3;
            this.presentationProvider.SetUseImage(this.panelRecordNumber, true);
            this.presentationProvider.SetUseText(this.panelRecordNumber, true);
            this.presentationProvider.SetUseToolTip(this.panelRecordNumber, true);
            // 
            // txtRecordNumber
            // 
            this.txtRecordNumber.AutoSetCaption = false;
            this.txtRecordNumber.Caption = "Belegnummer:";
            this.txtRecordNumber.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.UpperLeft;
            this.txtRecordNumber.CaptionWidth = 107;
            this.txtRecordNumber.Location = new System.Drawing.Point(2, 0);
            this.txtRecordNumber.MaxLength = 30;
            this.txtRecordNumber.Name = "txtRecordNumber";
            this.markerProvider.SetNoteLinkText(this.txtRecordNumber, "");
            this.markerProvider.SetNoteText(this.txtRecordNumber, "");
            this.txtRecordNumber.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.presentationProvider.SetPresentationFormat(this.txtRecordNumber, "{0}:");
            this.presentationProvider.SetPresentationKey(this.txtRecordNumber, "OrderRecordsView.RecordNumber");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtRecordNumber, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.txtRecordNumber.Size = new System.Drawing.Size(228, 22);
            this.txtRecordNumber.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.txtRecordNumber, true);
            this.presentationProvider.SetUseText(this.txtRecordNumber, true);
            this.presentationProvider.SetUseToolTip(this.txtRecordNumber, true);
            // 
            // panelRecordDate
            // 
            this.panelRecordDate.Controls.Add(this.dtRecordDate);
            this.panelRecordDate.Location = new System.Drawing.Point(0, 28);
            this.panelRecordDate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelRecordDate.Name = "panelRecordDate";
            this.panelRecordDate.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelRecordDate, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelRecordDate, null);
            this.panelRecordDate.Size = new System.Drawing.Size(240, 23);
            this.panelRecordDate.TabIndex = 19;
            this.presentationProvider.SetUseImage(this.panelRecordDate, true);
            this.presentationProvider.SetUseText(this.panelRecordDate, true);
            this.presentationProvider.SetUseToolTip(this.panelRecordDate, true);
            // 
            // dtRecordDate
            // 
            this.dtRecordDate.AutoSetCaption = false;
            this.dtRecordDate.Caption = "Belegdatum:";
            this.dtRecordDate.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.UpperLeft;
            this.dtRecordDate.CaptionPaddingX = 0;
            this.dtRecordDate.CaptionPaddingY = 0;
            this.dtRecordDate.CaptionWidth = 122;
            this.dtRecordDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtRecordDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.dtRecordDate.Location = new System.Drawing.Point(2, 0);
            this.dtRecordDate.MaxLength = 10;
            this.dtRecordDate.Name = "dtRecordDate";
            this.markerProvider.SetNoteLinkText(this.dtRecordDate, "");
            this.markerProvider.SetNoteText(this.dtRecordDate, "");
            this.dtRecordDate.NullConversion = Torderel.Framework.Windows.Controls.NullConversionType.Unchanged;
            this.presentationProvider.SetPresentationFormat(this.dtRecordDate, "{0}:");
            this.presentationProvider.SetPresentationKey(this.dtRecordDate, "OrderRecordsView.RecordDate");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.dtRecordDate, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.dtRecordDate.Size = new System.Drawing.Size(228, 22);
            this.dtRecordDate.TabIndex = 2;
            this.dtRecordDate.TextBoxType = Torderel.Framework.Windows.Controls.ExtendedTextBox.TextBoxTypes.Date;
            // 
            // OrderRecordsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.flowLayoutOrderRecords);
            this.Name = "OrderRecordsView";
            this.presentationProvider.SetPresentationKey(this, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this, null);
            this.Size = new System.Drawing.Size(498, 495);
            this.presentationProvider.SetUseImage(this, true);
            this.presentationProvider.SetUseText(this, true);
            this.presentationProvider.SetUseToolTip(this, true);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.flowLayoutOrderRecords.ResumeLayout(false);
            this.panelRecordNumber.ResumeLayout(false);
            this.panelRecordDate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);

        }
        
        #endregion

        private System.Windows.Forms.BindingSource bindingSource;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutOrderRecords;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox txtRecordNumber;
        private System.Windows.Forms.Panel panelRecordNumber;
        private System.Windows.Forms.Panel panelRecordDate;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox dtRecordDate;
    }
}
