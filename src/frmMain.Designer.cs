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
            this.tsbMergeDocuments = new System.Windows.Forms.ToolStripButton();
            this.dgFiles = new System.Windows.Forms.DataGridView();
            this.colFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFullFilePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDateModified = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFolderSep = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.pnlOutput = new System.Windows.Forms.Panel();
            this.lblOutputFile = new System.Windows.Forms.Label();
            this.cmbOutputFile = new System.Windows.Forms.ComboBox();
            this.tsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgFiles)).BeginInit();
            this.pnlOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbMergeDocuments});
            this.tsMain.Location = new System.Drawing.Point(0, 0);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new System.Drawing.Size(784, 25);
            this.tsMain.TabIndex = 0;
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
            this.cmbOutputFile.Size = new System.Drawing.Size(687, 21);
            this.cmbOutputFile.TabIndex = 1;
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
        private System.Windows.Forms.ToolStripButton tsbMergeDocuments;
        private System.Windows.Forms.DataGridView dgFiles;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFullFilePath;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDateModified;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colFolderSep;
        private System.Windows.Forms.Panel pnlOutput;
        private System.Windows.Forms.Label lblOutputFile;
        public System.Windows.Forms.ComboBox cmbOutputFile;
    }
}
