using System;
using System.Windows.Forms;

namespace RenraLor
{
    static class Program
    {
        /// <summary>
        /// With command-line arguments the main window is created but not shown, and the queued
        /// documents are merged without interaction; otherwise the main window opens.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Module.args = args;
            if (ArgsHelper.IsFromCommandLine)
            {
                new frmMain();
                if (ArgsHelper.ExamineArgs(args))
                {
                    ArgsHelper.ExecuteCommandLine();
                }
            }
            else
            {
                Application.Run(new frmMain());
            }
        }
    }
}
