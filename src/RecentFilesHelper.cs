using System.Collections.Specialized;

namespace RenraLor
{
    public class RecentFilesHelper
    {
        /// <summary>
        /// Puts file first among the recent output files, once, and refills the main window's
        /// output list with them in that order.
        /// </summary>
        public static void AddRecentOutputFile(string file)
        {
            StringCollection files = Properties.Settings.Default.RecentOutputFiles ?? new StringCollection();
            files.Remove(file);
            files.Insert(0, file);
            Properties.Settings.Default.RecentOutputFiles = files;

            frmMain.Instance.cmbOutputFile.Items.Clear();
            foreach (string recent in files)
            {
                frmMain.Instance.cmbOutputFile.Items.Add(recent);
            }
        }
    }
}
