/*
 * Reads the program's startup arguments into Module.args and applies them. When the first argument
 * is -tempfile:, the arguments are read from that Unicode file instead. Otherwise files and
 * folders are added to frmMain.Instance, a list file can be imported, the output file can be
 * chosen, and Settings.Default flags can be set. The IsFrom… properties sort the launch into
 * folder-watcher, Explorer or command-line mode from Module.args, and they cache their answer in
 * Module flags. ExecuteCommandLine runs the merge on the main form's table and then ends the
 * process, so frmMain.Instance must exist before ExamineArgs or ExecuteCommandLine is called.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace RenraLor
{
    class ArgsHelper
    {
        public static bool ExamineArgs(string[] args)
        {
			// With no arguments, Module.args is not assigned, so it keeps its earlier value
			// (possibly null, which IsFromCommandLine checks for).
			if (args.Length == 0) return true;

            // Module.args is stored before parsing so the IsFrom… properties see the raw arguments
            // even if parsing throws later.
            Module.args = args;
            try
            {
				// The temp-file branch only replaces Module.args with the split file contents; it
				// adds no files itself.
				if (args[0].ToLower().Trim().StartsWith("-tempfile:"))
				{
					// For "-tempfile:C:\t.txt", GetParameter cuts at the first colon, which gives
					// "C:\t.txt"; the colon in the drive letter survives.
					string tempfile = GetParameter(args[0]);
					using (StreamReader sr = new StreamReader(tempfile, Encoding.Unicode)) //encoding Unicode to allow the passing of Unicode parameters 
					{
						string s = sr.ReadToEnd();
						args = SplitArguments(s);
						Module.args = args;
					}
				}
				else
				{
					// This is the same single-existing-path test IsFromWindowsExplorer uses, so a
					// lone dropped path is left for the Explorer handling.
					if (args.Length != 0 && Module.args.Length == 1 && (File.Exists(Module.args[0]) || Directory.Exists(Module.args[0])))
					{
						//do not parse arguments because dropping a file or directory to main form should add the dropped item 
						//instead of adding the dropped item to the dragdrop queue list
						return true;
					}

					// This first pass finds /foldersep wherever it appears, so "dir /foldersep"
					// still applies it to dir even though the flag comes after the folder.
					bool foldersep = false;
					for (var i = 0; i < Module.args.Length; i++)
					{
						if (Module.args[i].ToLower() == "/foldersep" || Module.args[i].ToLower() == "-foldersep")
						{
							foldersep = true;
						}
					}

					// The second pass handles arguments in order, and the first matching branch
					// wins. Existing paths are tested before switches, so a file that happens to
					// be named like a switch is added as a file.
					for (var i = 0; i < Module.args.Length; i++)
					{
						if (File.Exists(Module.args[i]))
						{
							frmMain.Instance.AddFile(Module.args[i]);
						}
						else if (Directory.Exists(Module.args[i]))
						{
							// SilentAdd is set before each AddFolder call and is not reset here.
							frmMain.Instance.SilentAdd = true;
							frmMain.Instance.AddFolder(Module.args[i], "", foldersep);
						}
						else if (Module.args[i].ToLower().Trim() == "-keepformat" || Module.args[i].ToLower().Trim() == "/keepformat")
						{
                            // These switches change only the in-memory Settings.Default values;
                            // nothing here calls Save.
                            RenraLor.Properties.Settings.Default.KeepFormat = true;
                        }
						else if (Module.args[i].ToLower().Trim() == "-copyheaders" || Module.args[i].ToLower().Trim() == "/copyheaders")
						{
							RenraLor.Properties.Settings.Default.CopyHeaders = true;
						}
						else if (Module.args[i].ToLower().Trim() == "-resetnum" || Module.args[i].ToLower().Trim() == "/resetnum")
						{
							RenraLor.Properties.Settings.Default.ResetNumering = true;
						}
						else if (Module.args[i].ToLower().Trim() == "-replacepages" || Module.args[i].ToLower().Trim() == "/replacepages")
						{
							RenraLor.Properties.Settings.Default.ReplaceNumPages = true;
						}
						else if (Module.args[i].ToLower().StartsWith("/outputfile:") || Module.args[i].ToLower().StartsWith("-outputfile:"))
						{
							string file = GetParameter(Module.args[i]);
							// After the path is added to the recent list, the combo box's first
							// entry is selected.
							RecentFilesHelper.AddRecentOutputFile(file);
							frmMain.Instance.cmbOutputFile.SelectedIndex = 0;
						}
						else if (Module.args[i].ToLower().StartsWith("/list:") || Module.args[i].ToLower().StartsWith("-list:"))
						{
							string lstfile = GetParameter(Module.args[i]);
							frmMain.Instance.ImportList(lstfile);
						}
						else if (Module.args[i].ToLower().Trim() == "-overwrite" || Module.args[i].ToLower().Trim() == "/overwrite")
						{
						}
                        else if (Module.args[i].ToLower().StartsWith("/outputfolder:") || Module.args[i].ToLower().StartsWith("-outputfolder:"))
                        {
                            string outdir = GetParameter(Module.args[i]);
                        }
                        else if (Module.args[i].ToLower() == "/h" || Module.args[i].ToLower() == "-h" || Module.args[i].ToLower() == "-?" || Module.args[i].ToLower() == "/?")
                        {
                            // ShowCommandUsage ends the process with exit code 0 itself, so the
                            // calls after it are not reached.
                            ShowCommandUsage();
                            Environment.Exit(1);
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a missing temp file, is reported and gives false; earlier
                // arguments stay applied.
                Module.ShowError("Error could not parse Arguments !", ex.ToString());
                return false;
            }

            return true;
        }


		/// <summary>
		/// Returns the text after the first colon, with one matching pair of outer quotes removed.
		/// For /outputfile:"c:\a.doc" this gives c:\a.doc, and a trailing colon gives "". Callers
		/// only pass arguments whose prefix contains a colon.
		/// </summary>
		private static string GetParameter(string arg)
		{
			int idx = arg.IndexOf(":");
			if (idx == arg.Length - 1) return "";
			string parameter = arg.Substring(idx + 1);
			// A lone quote such as "\"" both starts and ends with a quote, and like "\"\"" it
			// falls to the empty result.
			if ((parameter.StartsWith("\"") && parameter.EndsWith("\"")) || (parameter.StartsWith("'") && parameter.EndsWith("'")))
			{
				//remove quotes
				if (parameter.Length > 2)
				{
					parameter = parameter.Substring(1, parameter.Length - 2);
				}
				else
				{
					parameter = "";
				}
			}
			return parameter;
		}


        //Break string on white spaces, but not inside quotes
        public static string[] SplitArguments(string commandLine)
        {
            // Each quote that opens or closes a quoted part, and each space outside quotes,
            // becomes '\n'; splitting on '\n' then drops empty entries. So `a "b c" 'd'` gives a,
            // b c, d, with the quotes removed. Newlines already in the input also separate
            // arguments, but tabs do not.
            char[] parmChars = commandLine.ToCharArray();
            bool inSingleQuote = false;
            bool inDoubleQuote = false;
            for (int index = 0; index < parmChars.Length; index++)
            {
                // Once a double quote is replaced by '\n', the single-quote test below cannot fire
                // on the same character. An apostrophe inside double quotes is kept as text.
                if (parmChars[index] == '"' && !inSingleQuote)
                {
                    inDoubleQuote = !inDoubleQuote;
                    parmChars[index] = '\n';
                }
                if (parmChars[index] == '\'' && !inDoubleQuote)
                {
                    inSingleQuote = !inSingleQuote;
                    parmChars[index] = '\n';
                }
                if (!inSingleQuote && !inDoubleQuote && parmChars[index] == ' ')
                    parmChars[index] = '\n';
            }
            return (new string(parmChars)).Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }



        /// <summary>
        /// Shows the usage text, then always ends the process with code 0, so this method never
        /// returns to its caller.
        /// </summary>
        public static void ShowCommandUsage()
        {
            string description = "Comnbines multiple Microsoft Word documents into a single document keeeping their format and headers and footers.\n\n" +
                       "RenraLor.exe [[file|directory]]\n[/cmd]\n" +
                       "[/foldersep][/keepformat]\n" +
                       "[/copyheaders]\n" +
                       "[/resetnum]\n" +
                       "[/replacepages]\n" +
                       "[/outputfile:OUTPUT_FILEPATH]\n" +
                       "[/list:LIST_FILEPATH]\n" +
                       "[/?]\n\n\n" +
                       "cmd : use the command line\n" +
                       "file : one or more Microsoft Word documents to be processed.\n" +
                       "directory : one or more directories containing files to be processed.\n" +
                       "foldersep : join each file of the folder separately (intro + file + outro).\n" +
                       "keepformat : keep document original format.\n" +
                       "copyheaders : copy document headers and footers.\n" +
                       "resetnum : reset numbering for each document.\n" +
                       "replacepages : replace NUMPAGES field with SECTIONPAGES field.\n" +
                       "outputfile  : the combined Word document output filepath.\n" +
                       "list: import document list filepath (one document filepath on each line).\n" +
                       "/? : show help\n\n\n" +
                       "Example :\n" +
                       "RenraLor.exe \"c:\\documents\\invoice.doc\" \"c:\\documents\\invoice2.doc\" \"c:\\documents\\invoice3.doc\" /outputfile:\"c:\\documents\\mergedInvoices.doc\" ";

            Module.ShowMessage(description);
            Environment.Exit(0);
        }

        /// <summary>
        /// True only when the first argument, trimmed and lower-cased, is exactly /cmdfw.
        /// </summary>
        public static bool IsFromFolderWatcher
        {
            get
            {
                if (Module.args.Length != 0 && Module.args[0].ToLower().Trim() == "/cmdfw")
                {
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// Once true, the answer is cached in Module.IsFromWindowsExplorer and returned at once on
        /// later reads. The first argument only needs to contain -tempfile:, or there must be a
        /// single argument that is an existing path.
        /// </summary>
        public static bool IsFromWindowsExplorer
        {
            get
            {
                if (Module.IsFromWindowsExplorer) return true;

                if (Module.args.Length != 0 && (Module.args[0].ToLower().Trim().Contains("-tempfile:")
                    || (Module.args.Length == 1 && (File.Exists(Module.args[0]) || Directory.Exists(Module.args[0])))))
                {
                    Module.IsFromWindowsExplorer = true;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Reading this sets Module.IsCommandLine as a side effect, except when there are no
        /// arguments, where the flag is left untouched. It checks IsFromWindowsExplorer first,
        /// which may set that cache too.
        /// </summary>
        public static bool IsFromCommandLine
        {
            get
            {
                if (Module.args == null || Module.args.Length == 0)
                {
                    return false;
                }
                else if (IsFromWindowsExplorer)
                {
                    Module.IsCommandLine = false;
                    return false;
                }
                else
                {
                    Module.IsCommandLine = true;
                    return true;
                }
            }
        }

        /// <summary>
        /// Always ends the process. With an empty file table it shows a message and the usage text,
        /// which exits. Otherwise it calls the merge button handler with null sender and event
        /// arguments and then exits with code 0.
        /// </summary>
        public static void ExecuteCommandLine()
        {
			try
			{
				if (frmMain.Instance.dt.Rows.Count == 0)
				{
					Module.ShowMessage("Please specify Microsoft Word Files to combine !");
					ShowCommandUsage();
					Environment.Exit(0);
					return;
				}
				frmMain.Instance.tsbMergeDocuments_Click(null, null);
			}
			finally
			{
			}

			Environment.Exit(0);
		}
    }
}
