/*
 * Keeps the list of documents to combine in the DataTable dt, which is bound to the grid, and
 * fills it through AddFile from the toolbar, from folders, from imported lists, and from paths
 * passed in by Windows Explorer at load. Sorting replaces dt with a new table from FileSorter and
 * binds the grid to it again. Option clicks write to the settings, which are saved on close. Merge
 * passes dt, or subsets of it split by the foldersep flag, to WordHelper.MergeWordDocuments. Other
 * code reaches this window through the static Instance, so a frmMain must be constructed before
 * that code runs.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace RenraLor
{
    /// <summary>
    /// The main window: the list of documents to combine, the output file and the toolbar.
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// Set by the constructor, so it holds the most recently created window.
        /// </summary>
        public static frmMain Instance;

        /// <summary>
        /// The documents to combine, in merge order.
        /// </summary>
        public DataTable dt;

        /// <summary>
        /// When true, AddFolder shows no message for a folder without Word documents.
        /// </summary>
        public bool SilentAdd = false;

        /// <summary>
        /// Matched against lower-cased extensions, so ".DOCX" also counts.
        /// </summary>
        private static readonly string[] WordExtensions = { ".doc", ".docx", ".docm", ".rtf" };

        public frmMain()
        {
            InitializeComponent();
            Instance = this;

            // These column names must match the grid columns' DataPropertyName and the Tags on the
            // sort menu items, because FileSortRow looks up DataRow[sortmode] by name.
            dt = new DataTable();
            dt.Columns.Add("filename", typeof(string));
            dt.Columns.Add("fullfilepath", typeof(string));
            dt.Columns.Add("datemodified", typeof(DateTime));
            dt.Columns.Add("foldersep", typeof(bool));
            dgFiles.DataSource = dt;

            // The setting is null until a recent output file has been stored; otherwise it is kept
            // with the most recent file first.
            if (Properties.Settings.Default.RecentOutputFiles != null)
            {
                foreach (string file in Properties.Settings.Default.RecentOutputFiles)
                {
                    cmbOutputFile.Items.Add(file);
                }
            }
        }

        /// <summary>
        /// Shows the saved options and output file, and adds the items that Windows Explorer
        /// handed on.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            tsmiKeepFormat.Checked = Properties.Settings.Default.KeepFormat;
            tsmiCopyHeaders.Checked = Properties.Settings.Default.CopyHeaders;
            tsmiCopyFooters.Checked = Properties.Settings.Default.CopyFooters;
            tsmiResetNumbering.Checked = Properties.Settings.Default.ResetNumering;
            tsmiReplaceNumPages.Checked = Properties.Settings.Default.ReplaceNumPages;
            // Index 0 is the most recently used output file.
            if (cmbOutputFile.Items.Count > 0)
            {
                cmbOutputFile.SelectedIndex = 0;
            }

            if (ArgsHelper.IsFromWindowsExplorer)
            {
                ArgsHelper.ExamineArgs(Module.args);
                // Paths that name neither a file nor a folder are skipped without any message,
                // because the result of AddPath is ignored.
                foreach (string path in Module.args)
                {
                    AddPath(path);
                }
            }
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.Save();
        }

        private void tsbAddFiles_Click(object sender, EventArgs e)
        {
            if (ofdAddFiles.ShowDialog() == DialogResult.OK)
            {
                foreach (string file in ofdAddFiles.FileNames)
                {
                    AddFile(file);
                }
            }
        }

        private void tsbAddFolder_Click(object sender, EventArgs e)
        {
            if (fbdAddFolder.ShowDialog() == DialogResult.OK)
            {
                AddFolder(fbdAddFolder.SelectedPath, "", false);
            }
        }

        private void tsbImportList_Click(object sender, EventArgs e)
        {
            if (ofdImportList.ShowDialog() == DialogResult.OK)
            {
                ImportList(ofdImportList.FileName);
            }
        }

        /// <summary>
        /// Sorts the list on the column named by the chosen item's Tag.
        /// </summary>
        private void tsmiSortColumn_Click(object sender, EventArgs e)
        {
            // The descending and numeric options are read only at this point, so checking either
            // one has no effect until a sort column is chosen again.
            dt = FileSorter.SortFileDataTable(dt, (string)((ToolStripItem)sender).Tag, tsmiSortDescending.Checked, tsmiNumericSort.Checked);
            // dt is now a different table, so the grid has to be bound to it again.
            dgFiles.DataSource = dt;
        }

        private void tsmiOption_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already toggled the clicked item before this handler runs, so all
            // five settings are rewritten with their current states.
            Properties.Settings.Default.KeepFormat = tsmiKeepFormat.Checked;
            Properties.Settings.Default.CopyHeaders = tsmiCopyHeaders.Checked;
            Properties.Settings.Default.CopyFooters = tsmiCopyFooters.Checked;
            Properties.Settings.Default.ResetNumering = tsmiResetNumbering.Checked;
            Properties.Settings.Default.ReplaceNumPages = tsmiReplaceNumPages.Checked;
        }

        private void btnBrowseOutput_Click(object sender, EventArgs e)
        {
            if (sfdOutputFile.ShowDialog() == DialogResult.OK)
            {
                RecentFilesHelper.AddRecentOutputFile(sfdOutputFile.FileName);
                // AddRecentOutputFile has refilled the combo box with the chosen file first.
                cmbOutputFile.SelectedIndex = 0;
            }
        }

        public void AddFile(string path)
        {
            FileInfo fi = new FileInfo(path);
            // Values are given by position and must follow the column order set in the
            // constructor.
            dt.Rows.Add(fi.Name, fi.FullName, fi.LastWriteTime, false);
        }

        /// <summary>
        /// Adds the folder's files that match filter, in name order; an empty filter means the
        /// Word documents.
        /// </summary>
        public void AddFolder(string folder, string filter, bool foldersep)
        {
            // GetFiles searches only the top level of the folder; a non-empty filter is used as
            // the search pattern instead of the Word extension check.
            string[] files = filter == "" ? Directory.GetFiles(folder).Where(f => WordExtensions.Contains(Path.GetExtension(f).ToLower())).ToArray() : Directory.GetFiles(folder, filter);
            // Sorting ignores case, so "a.docx" comes before "B.docx".
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);

            foreach (string file in files)
            {
                AddFile(file);
                // AddFile has just appended this file's row at the end, so that row receives the
                // flag.
                dt.Rows[dt.Rows.Count - 1]["foldersep"] = foldersep;
            }

            if (files.Length == 0 && !SilentAdd)
            {
                Module.ShowMessage("No Microsoft Word documents were found in " + folder);
            }
        }

        /// <summary>
        /// Adds a file with AddFile, or a folder's Word documents with AddFolder; false when path
        /// names neither.
        /// </summary>
        private bool AddPath(string path)
        {
            if (File.Exists(path))
            {
                AddFile(path);
            }
            else if (Directory.Exists(path))
            {
                AddFolder(path, "", false);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds the file or folder named on each line of listfile; the lines that name neither
        /// are reported.
        /// </summary>
        public ReadListsResult ImportList(string listfile)
        {
            // Success is only ever set to false here; err collects each missing item on its own
            // line.
            ReadListsResult result = new ReadListsResult();
            foreach (string line in File.ReadAllLines(listfile))
            {
                // Lines that are blank or contain only whitespace are skipped.
                string item = line.Trim();
                if (item == "") continue;

                if (!AddPath(item))
                {
                    result.Success = false;
                    result.err += item + "\n";
                }
            }

            // The error appears after the whole list has been read, so the items that were found
            // stay added.
            if (!result.Success)
            {
                Module.ShowError("These items of the list were not found:", result.err);
            }
            return result;
        }

        public void tsbMergeDocuments_Click(object sender, EventArgs e)
        {
            if (dt.Rows.Count == 0)
            {
                Module.ShowMessage("Please add Microsoft Word documents to combine !");
                return;
            }
            string outputFile = cmbOutputFile.Text.Trim();
            if (outputFile == "")
            {
                Module.ShowMessage("Please specify the output file !");
                return;
            }

            try
            {
                DataRow[] folderRows = dt.Rows.Cast<DataRow>().Where(r => (bool)r["foldersep"]).ToArray();
                // With no marked rows, the whole table is merged in its current grid order into
                // outputFile.
                if (folderRows.Length == 0)
                {
                    WordHelper.MergeWordDocuments(dt, outputFile);
                    Module.ShowMessage("The documents were combined into " + outputFile);
                    return;
                }

                // Each file marked foldersep is joined separately with the unmarked rows around
                // it (intro + file + outro), into its own output named after it.
                foreach (DataRow folderRow in folderRows)
                {
                    // Clone copies only the schema. For rows A, B (marked), C (marked) and D, the
                    // part for B is A, B, D and the part for C is A, C, D.
                    DataTable part = dt.Clone();
                    foreach (DataRow row in dt.Rows)
                    {
                        if (row == folderRow || !(bool)row["foldersep"]) part.ImportRow(row);
                    }
                    // For an output of "C:\out\book.docx" and the file "B.docx", this gives
                    // "C:\out\book_B.docx", taking the marked file's extension rather than the
                    // output file's.
                    string partFile = Path.Combine(Path.GetDirectoryName(outputFile), Path.GetFileNameWithoutExtension(outputFile) + "_" + folderRow["filename"]);
                    WordHelper.MergeWordDocuments(part, partFile);
                    Module.ShowMessage("The documents were combined into " + partFile);
                }
            }
            catch (Exception ex)
            {
                // An exception stops any remaining parts, and parts already written are kept.
                Module.ShowError("Error combining the documents !", ex.ToString());
            }
        }
    }
}
