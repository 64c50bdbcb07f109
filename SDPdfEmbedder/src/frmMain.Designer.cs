namespace SDPdfEmbedder
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtPath;
        private DevExpress.XtraEditors.SimpleButton btnChooseFile;
        private DevExpress.XtraEditors.ListBoxControl lstFiles;
        private DevExpress.XtraEditors.SimpleButton btnExport;
        private DevExpress.XtraEditors.SimpleButton btnAddFile;
        private DevExpress.XtraEditors.SimpleButton btnRemoveAll;
        private DevExpress.XtraEditors.SimpleButton btnAddSingleFile;
        private DevExpress.XtraEditors.SimpleButton btnRemoveSingleFile;
        private DevExpress.XtraEditors.SimpleButton btnShowFile;
        private DevExpress.XtraEditors.SimpleButton btnInfo;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtPath = new DevExpress.XtraEditors.TextEdit();
            this.btnChooseFile = new DevExpress.XtraEditors.SimpleButton();
            this.lstFiles = new DevExpress.XtraEditors.ListBoxControl();
            this.btnExport = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddFile = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemoveAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddSingleFile = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemoveSingleFile = new DevExpress.XtraEditors.SimpleButton();
            this.btnShowFile = new DevExpress.XtraEditors.SimpleButton();
            this.btnInfo = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstFiles)).BeginInit();
            this.SuspendLayout();
            // 
            // defaultLookAndFeel1
            // 
            this.defaultLookAndFeel1.LookAndFeel.SkinName = "Money Twins";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(29, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Datei:";
            // 
            // txtPath
            // 
            this.txtPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPath.Location = new System.Drawing.Point(47, 9);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(270, 20);
            this.txtPath.TabIndex = 1;
            // 
            // btnChooseFile
            // 
            this.btnChooseFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChooseFile.Location = new System.Drawing.Point(323, 7);
            this.btnChooseFile.Name = "btnChooseFile";
            this.btnChooseFile.Size = new System.Drawing.Size(31, 23);
            toolTipTitleItem1.Text = "PDF Datei auswählen";
            superToolTip1.Items.Add(toolTipTitleItem1);
            this.btnChooseFile.SuperTip = superToolTip1;
            this.btnChooseFile.TabIndex = 2;
            this.btnChooseFile.Text = "...";
            this.btnChooseFile.Click += new System.EventHandler(this.btnChooseFile_Click);
            // 
            // lstFiles
            // 
            this.lstFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstFiles.Location = new System.Drawing.Point(47, 45);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Size = new System.Drawing.Size(307, 109);
            this.lstFiles.TabIndex = 3;
            this.lstFiles.DoubleClick += new System.EventHandler(this.lstFiles_DoubleClick);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.Location = new System.Drawing.Point(276, 166);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(78, 23);
            toolTipTitleItem2.Text = "Anhänge exportieren";
            superToolTip2.Items.Add(toolTipTitleItem2);
            this.btnExport.SuperTip = superToolTip2;
            this.btnExport.TabIndex = 4;
            this.btnExport.Text = "exportieren";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnAddFile
            // 
            this.btnAddFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddFile.Location = new System.Drawing.Point(360, 45);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Size = new System.Drawing.Size(31, 23);
            toolTipTitleItem3.Text = "Dateien hinzufügen";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "bestehende Dateien werden gelöscht und neue hinzugefügt";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem1);
            this.btnAddFile.SuperTip = superToolTip3;
            this.btnAddFile.TabIndex = 5;
            this.btnAddFile.Text = "A +";
            this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveAll.Location = new System.Drawing.Point(360, 77);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new System.Drawing.Size(31, 23);
            toolTipTitleItem4.Text = "Dateien entfernen";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "alle bestehenden Dateien werden gelöscht";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem2);
            this.btnRemoveAll.SuperTip = superToolTip4;
            this.btnRemoveAll.TabIndex = 6;
            this.btnRemoveAll.Text = "A -";
            this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
            // 
            // btnAddSingleFile
            // 
            this.btnAddSingleFile.Location = new System.Drawing.Point(10, 45);
            this.btnAddSingleFile.Name = "btnAddSingleFile";
            this.btnAddSingleFile.Size = new System.Drawing.Size(31, 23);
            toolTipTitleItem5.Text = "Dateien hinzufügen";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Dateien werden hinzugefügt";
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem3);
            this.btnAddSingleFile.SuperTip = superToolTip5;
            this.btnAddSingleFile.TabIndex = 7;
            this.btnAddSingleFile.Text = "+";
            this.btnAddSingleFile.Click += new System.EventHandler(this.btnAddSingleFile_Click);
            // 
            // btnRemoveSingleFile
            // 
            this.btnRemoveSingleFile.Location = new System.Drawing.Point(10, 77);
            this.btnRemoveSingleFile.Name = "btnRemoveSingleFile";
            this.btnRemoveSingleFile.Size = new System.Drawing.Size(31, 23);
            toolTipTitleItem6.Text = "Datei entfernen";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "selektierte Datei wird entfernt";
            superToolTip6.Items.Add(toolTipTitleItem6);
            superToolTip6.Items.Add(toolTipItem4);
            this.btnRemoveSingleFile.SuperTip = superToolTip6;
            this.btnRemoveSingleFile.TabIndex = 8;
            this.btnRemoveSingleFile.Text = "-";
            this.btnRemoveSingleFile.Click += new System.EventHandler(this.btnRemoveSingleFile_Click);
            // 
            // btnShowFile
            // 
            this.btnShowFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowFile.Location = new System.Drawing.Point(360, 7);
            this.btnShowFile.Name = "btnShowFile";
            this.btnShowFile.Size = new System.Drawing.Size(31, 23);
            toolTipTitleItem7.Text = "PDF Datei anzeigen";
            superToolTip7.Items.Add(toolTipTitleItem7);
            this.btnShowFile.SuperTip = superToolTip7;
            this.btnShowFile.TabIndex = 9;
            this.btnShowFile.Text = "[]";
            this.btnShowFile.Click += new System.EventHandler(this.btnShowFile_Click);
            // 
            // btnInfo
            // 
            this.btnInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnInfo.Location = new System.Drawing.Point(10, 166);
            this.btnInfo.Name = "btnInfo";
            this.btnInfo.Size = new System.Drawing.Size(31, 23);
            toolTipTitleItem8.Text = "Dateiinformationen";
            superToolTip8.Items.Add(toolTipTitleItem8);
            this.btnInfo.SuperTip = superToolTip8;
            this.btnInfo.TabIndex = 10;
            this.btnInfo.Text = "I";
            this.btnInfo.Click += new System.EventHandler(this.btnInfo_Click);
            // 
            // frmMain
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(399, 201);
            this.Controls.Add(this.btnInfo);
            this.Controls.Add(this.btnShowFile);
            this.Controls.Add(this.btnRemoveSingleFile);
            this.Controls.Add(this.btnAddSingleFile);
            this.Controls.Add(this.btnRemoveAll);
            this.Controls.Add(this.btnAddFile);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.lstFiles);
            this.Controls.Add(this.btnChooseFile);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.labelControl1);
            this.MinimumSize = new System.Drawing.Size(415, 240);
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PDF Dateien";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.frmMain_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.frmMain_DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.frmMain_DragOver);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmMain_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.txtPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstFiles)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
