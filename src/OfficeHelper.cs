using System.Diagnostics;
using System.Reflection;

namespace RenraLor
{
    /// <summary>
    /// Starts and ends the Word application that WordHelper drives late-bound.
    /// </summary>
    public class OfficeHelper
    {
        public static object WordApp = null;

        public static void CreateWordApplication()
        {
            WordApp = Microsoft.VisualBasic.Interaction.CreateObject("Word.Application");
        }

        public static void QuitWordApplication()
        {
            if (WordApp == null) return;

            WordApp.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, WordApp, null);
            WordApp = null;
        }

        /// <summary>
        /// Ends the Word processes left running.
        /// </summary>
        public static void QuitOfficeApplications()
        {
            foreach (Process process in Process.GetProcessesByName("WINWORD"))
            {
                try
                {
                    process.Kill();
                }
                catch { }
            }
        }
    }
}
