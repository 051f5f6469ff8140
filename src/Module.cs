using System;
using System.Windows.Forms;

namespace RenraLor
{
    /// <summary>
    /// State shared by the whole program, and the messages it shows: on the command line they go
    /// to the console, otherwise to a message box.
    /// </summary>
    public static class Module
    {
        public static string[] args = new string[0];
        public static bool IsFromWindowsExplorer = false;
        public static bool IsCommandLine = false;

        public static void ShowMessage(string text)
        {
            if (IsCommandLine)
            {
                Console.WriteLine(text);
            }
            else
            {
                MessageBox.Show(text, "RenraLor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        public static void ShowError(string text, string details)
        {
            if (IsCommandLine)
            {
                Console.Error.WriteLine(text);
                Console.Error.WriteLine(details);
            }
            else
            {
                MessageBox.Show(text + "\n\n" + details, "RenraLor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
