namespace RenraLor
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsbAddFiles = new System.Windows.Forms.ToolStripButton();
            this.tsbAddFolder = new System.Windows.Forms.ToolStripButton();
            this.tsbImportList = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddSort = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiSortFileName = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSortFullPath = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSortDateModified = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSortDescending = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNumericSort = new System.Windows.Forms.ToolStripMenuItem();
            this.tsddOptions = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiKeepFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCopyHeaders = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCopyFooters = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResetNumbering = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiReplaceNumPages = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbMergeDocuments = new System.Windows.Forms.ToolStripButton();
            this.dgFiles = new System.Windows.Forms.DataGridView();
            this.colFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFullFilePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDateModified = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFolderSep = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.pnlOutput = new System.Windows.Forms.Panel();
            this.lblOutputFile = new System.Windows.Forms.Label();
            this.cmbOutputFile = new System.Windows.Forms.ComboBox();
            this.btnBrowseOutput = new System.Windows.Forms.Button();
            this.ofdAddFiles = new System.Windows.Forms.OpenFileDialog();
            this.fbdAddFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.ofdImportList = new System.Windows.Forms.OpenFileDialog();
            this.sfdOutputFile = new System.Windows.Forms.SaveFileDialog();
            this.tsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgFiles)).BeginInit();
            this.pnlOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddFiles,
            this.tsbAddFolder,
            this.tsbImportList,
            this.toolStripSeparator1,
            this.tsddSort,
            this.tsddOptions,
            this.toolStripSeparator3,
            this.tsbMergeDocuments});
            this.tsMain.Location = new System.Drawing.Point(0, 0);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new System.Drawing.Size(784, 25);
            this.tsMain.TabIndex = 0;
            // 
            // tsbAddFiles
            // 
            this.tsbAddFiles.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAddFiles.Name = "tsbAddFiles";
            this.tsbAddFiles.Size = new System.Drawing.Size(61, 22);
            this.tsbAddFiles.Text = "Add Files";
            this.tsbAddFiles.Click += new System.EventHandler(this.tsbAddFiles_Click);
            // 
            // tsbAddFolder
            // 
            this.tsbAddFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAddFolder.Name = "tsbAddFolder";
            this.tsbAddFolder.Size = new System.Drawing.Size(69, 22);
            this.tsbAddFolder.Text = "Add Folder";
            this.tsbAddFolder.Click += new System.EventHandler(this.tsbAddFolder_Click);
            // 
            // tsbImportList
            // 
            this.tsbImportList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbImportList.Name = "tsbImportList";
            this.tsbImportList.Size = new System.Drawing.Size(71, 22);
            this.tsbImportList.Text = "Import List";
            this.tsbImportList.Click += new System.EventHandler(this.tsbImportList_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsddSort
            // 
            this.tsddSort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSortFileName,
            this.tsmiSortFullPath,
            this.tsmiSortDateModified,
            this.toolStripSeparator2,
            this.tsmiSortDescending,
            this.tsmiNumericSort});
            this.tsddSort.Name = "tsddSort";
            this.tsddSort.Size = new System.Drawing.Size(41, 22);
            this.tsddSort.Text = "Sort";
            // 
            // tsmiSortFileName
            // 
            this.tsmiSortFileName.Name = "tsmiSortFileName";
            this.tsmiSortFileName.Size = new System.Drawing.Size(190, 22);
            this.tsmiSortFileName.Text = "File Name";
            this.tsmiSortFileName.Tag = "filename";
            this.tsmiSortFileName.Click += new System.EventHandler(this.tsmiSortColumn_Click);
            // 
            // tsmiSortFullPath
            // 
            this.tsmiSortFullPath.Name = "tsmiSortFullPath";
            this.tsmiSortFullPath.Size = new System.Drawing.Size(190, 22);
            this.tsmiSortFullPath.Text = "Full Path";
            this.tsmiSortFullPath.Tag = "fullfilepath";
            this.tsmiSortFullPath.Click += new System.EventHandler(this.tsmiSortColumn_Click);
            // 
            // tsmiSortDateModified
            // 
            this.tsmiSortDateModified.Name = "tsmiSortDateModified";
            this.tsmiSortDateModified.Size = new System.Drawing.Size(190, 22);
            this.tsmiSortDateModified.Text = "Date Modified";
            this.tsmiSortDateModified.Tag = "datemodified";
            this.tsmiSortDateModified.Click += new System.EventHandler(this.tsmiSortColumn_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(187, 6);
            // 
            // tsmiSortDescending
            // 
            this.tsmiSortDescending.CheckOnClick = true;
            this.tsmiSortDescending.Name = "tsmiSortDescending";
            this.tsmiSortDescending.Size = new System.Drawing.Size(190, 22);
            this.tsmiSortDescending.Text = "Descending";
            // 
            // tsmiNumericSort
            // 
            this.tsmiNumericSort.CheckOnClick = true;
            this.tsmiNumericSort.Name = "tsmiNumericSort";
            this.tsmiNumericSort.Size = new System.Drawing.Size(190, 22);
            this.tsmiNumericSort.Text = "Numeric Sort";
            // 
            // tsddOptions
            // 
            this.tsddOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiKeepFormat,
            this.tsmiCopyHeaders,
            this.tsmiCopyFooters,
            this.tsmiResetNumbering,
            this.tsmiReplaceNumPages});
            this.tsddOptions.Name = "tsddOptions";
            this.tsddOptions.Size = new System.Drawing.Size(62, 22);
            this.tsddOptions.Text = "Options";
            // 
            // tsmiKeepFormat
            // 
            this.tsmiKeepFormat.CheckOnClick = true;
            this.tsmiKeepFormat.Name = "tsmiKeepFormat";
            this.tsmiKeepFormat.Size = new System.Drawing.Size(300, 22);
            this.tsmiKeepFormat.Text = "Keep Format";
            this.tsmiKeepFormat.Click += new System.EventHandler(this.tsmiOption_Click);
            // 
            // tsmiCopyHeaders
            // 
            this.tsmiCopyHeaders.CheckOnClick = true;
            this.tsmiCopyHeaders.Name = "tsmiCopyHeaders";
            this.tsmiCopyHeaders.Size = new System.Drawing.Size(300, 22);
            this.tsmiCopyHeaders.Text = "Copy Headers";
            this.tsmiCopyHeaders.Click += new System.EventHandler(this.tsmiOption_Click);
            // 
            // tsmiCopyFooters
            // 
            this.tsmiCopyFooters.CheckOnClick = true;
            this.tsmiCopyFooters.Name = "tsmiCopyFooters";
            this.tsmiCopyFooters.Size = new System.Drawing.Size(300, 22);
            this.tsmiCopyFooters.Text = "Copy Footers";
            this.tsmiCopyFooters.Click += new System.EventHandler(this.tsmiOption_Click);
            // 
            // tsmiResetNumbering
            // 
            this.tsmiResetNumbering.CheckOnClick = true;
            this.tsmiResetNumbering.Name = "tsmiResetNumbering";
            this.tsmiResetNumbering.Size = new System.Drawing.Size(300, 22);
            this.tsmiResetNumbering.Text = "Reset Numbering";
            this.tsmiResetNumbering.Click += new System.EventHandler(this.tsmiOption_Click);
            // 
            // tsmiReplaceNumPages
            // 
            this.tsmiReplaceNumPages.CheckOnClick = true;
            this.tsmiReplaceNumPages.Name = "tsmiReplaceNumPages";
            this.tsmiReplaceNumPages.Size = new System.Drawing.Size(300, 22);
            this.tsmiReplaceNumPages.Text = "Replace NUMPAGES with SECTIONPAGES";
            this.tsmiReplaceNumPages.Click += new System.EventHandler(this.tsmiOption_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbMergeDocuments
            // 
            this.tsbMergeDocuments.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbMergeDocuments.Name = "tsbMergeDocuments";
            this.tsbMergeDocuments.Size = new System.Drawing.Size(45, 22);
            this.tsbMergeDocuments.Text = "Merge";
            this.tsbMergeDocuments.Click += new System.EventHandler(this.tsbMergeDocuments_Click);
            // 
            // dgFiles
            // 
            this.dgFiles.AllowUserToAddRows = false;
            this.dgFiles.AutoGenerateColumns = false;
            this.dgFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFileName,
            this.colFullFilePath,
            this.colDateModified,
            this.colFolderSep});
            this.dgFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgFiles.Location = new System.Drawing.Point(0, 25);
            this.dgFiles.Name = "dgFiles";
            this.dgFiles.Size = new System.Drawing.Size(784, 396);
            this.dgFiles.TabIndex = 1;
            // 
            // colFileName
            // 
            this.colFileName.DataPropertyName = "filename";
            this.colFileName.HeaderText = "File Name";
            this.colFileName.Name = "colFileName";
            this.colFileName.Width = 180;
            // 
            // colFullFilePath
            // 
            this.colFullFilePath.DataPropertyName = "fullfilepath";
            this.colFullFilePath.HeaderText = "Full Path";
            this.colFullFilePath.Name = "colFullFilePath";
            this.colFullFilePath.Width = 340;
            // 
            // colDateModified
            // 
            this.colDateModified.DataPropertyName = "datemodified";
            this.colDateModified.HeaderText = "Date Modified";
            this.colDateModified.Name = "colDateModified";
            this.colDateModified.Width = 140;
            // 
            // colFolderSep
            // 
            this.colFolderSep.DataPropertyName = "foldersep";
            this.colFolderSep.HeaderText = "Folder Sep.";
            this.colFolderSep.Name = "colFolderSep";
            this.colFolderSep.Width = 80;
            // 
            // pnlOutput
            // 
            this.pnlOutput.Controls.Add(this.lblOutputFile);
            this.pnlOutput.Controls.Add(this.cmbOutputFile);
            this.pnlOutput.Controls.Add(this.btnBrowseOutput);
            this.pnlOutput.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlOutput.Location = new System.Drawing.Point(0, 421);
            this.pnlOutput.Name = "pnlOutput";
            this.pnlOutput.Size = new System.Drawing.Size(784, 40);
            this.pnlOutput.TabIndex = 2;
            // 
            // lblOutputFile
            // 
            this.lblOutputFile.AutoSize = true;
            this.lblOutputFile.Location = new System.Drawing.Point(12, 13);
            this.lblOutputFile.Name = "lblOutputFile";
            this.lblOutputFile.Size = new System.Drawing.Size(61, 13);
            this.lblOutputFile.TabIndex = 0;
            this.lblOutputFile.Text = "Output file:";
            // 
            // cmbOutputFile
            // 
            this.cmbOutputFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbOutputFile.FormattingEnabled = true;
            this.cmbOutputFile.Location = new System.Drawing.Point(85, 10);
            this.cmbOutputFile.Name = "cmbOutputFile";
            this.cmbOutputFile.Size = new System.Drawing.Size(606, 21);
            this.cmbOutputFile.TabIndex = 1;
            // 
            // btnBrowseOutput
            // 
            this.btnBrowseOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseOutput.Location = new System.Drawing.Point(697, 8);
            this.btnBrowseOutput.Name = "btnBrowseOutput";
            this.btnBrowseOutput.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseOutput.TabIndex = 2;
            this.btnBrowseOutput.Text = "Browse...";
            this.btnBrowseOutput.UseVisualStyleBackColor = true;
            this.btnBrowseOutput.Click += new System.EventHandler(this.btnBrowseOutput_Click);
            // 
            // ofdAddFiles
            // 
            this.ofdAddFiles.Filter = "Microsoft Word Documents|*.doc;*.docx;*.docm;*.rtf";
            this.ofdAddFiles.Multiselect = true;
            // 
            // ofdImportList
            // 
            this.ofdImportList.Filter = "Text Files|*.txt|All Files|*.*";
            // 
            // sfdOutputFile
            // 
            this.sfdOutputFile.Filter = "Microsoft Word Documents|*.docx;*.doc";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 461);
            this.Controls.Add(this.dgFiles);
            this.Controls.Add(this.pnlOutput);
            this.Controls.Add(this.tsMain);
            this.Name = "frmMain";
            this.Text = "RenraLor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgFiles)).EndInit();
            this.pnlOutput.ResumeLayout(false);
            this.pnlOutput.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton tsbAddFiles;
        private System.Windows.Forms.ToolStripButton tsbAddFolder;
        private System.Windows.Forms.ToolStripButton tsbImportList;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton tsddSort;
        private System.Windows.Forms.ToolStripMenuItem tsmiSortFileName;
        private System.Windows.Forms.ToolStripMenuItem tsmiSortFullPath;
        private System.Windows.Forms.ToolStripMenuItem tsmiSortDateModified;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmiSortDescending;
        private System.Windows.Forms.ToolStripMenuItem tsmiNumericSort;
        private System.Windows.Forms.ToolStripDropDownButton tsddOptions;
        private System.Windows.Forms.ToolStripMenuItem tsmiKeepFormat;
        private System.Windows.Forms.ToolStripMenuItem tsmiCopyHeaders;
        private System.Windows.Forms.ToolStripMenuItem tsmiCopyFooters;
        private System.Windows.Forms.ToolStripMenuItem tsmiResetNumbering;
        private System.Windows.Forms.ToolStripMenuItem tsmiReplaceNumPages;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsbMergeDocuments;
        private System.Windows.Forms.DataGridView dgFiles;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFullFilePath;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDateModified;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colFolderSep;
        private System.Windows.Forms.Panel pnlOutput;
        private System.Windows.Forms.Label lblOutputFile;
        public System.Windows.Forms.ComboBox cmbOutputFile;
        private System.Windows.Forms.Button btnBrowseOutput;
        private System.Windows.Forms.OpenFileDialog ofdAddFiles;
        private System.Windows.Forms.FolderBrowserDialog fbdAddFolder;
        private System.Windows.Forms.OpenFileDialog ofdImportList;
        private System.Windows.Forms.SaveFileDialog sfdOutputFile;
    }
}
