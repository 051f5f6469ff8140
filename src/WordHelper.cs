/*
 * Merges several Word documents into one output file by driving Word through late-bound reflection
 * calls and moving content over the Windows Forms clipboard. Source paths come from the
 * fullfilepath column of a DataTable and are handled in row order. All work happens on a
 * GUID-named temporary file beside the requested output, which takes the requested path only at
 * the end. For each source, the body is pasted at the end of the output, and then, depending on
 * settings, headers and footers are pasted into the new sections, numbering is restarted and
 * NUMPAGES fields become SECTIONPAGES. A running section count in sectionCount tells each step
 * which output sections belong to the current source, and a next-page section break normally
 * follows each merged source so the next one starts a new section.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace RenraLor
{
    /// <summary>
    /// Holds static Word automation code and declares no fields, so all state for a merge lives in
    /// the locals of the method below and in whatever Word instance OfficeHelper.WordApp refers to
    /// at the time.
    /// </summary>
    public class WordHelper
    {

        /// <summary>
        /// Builds the merged file at outputFilepath from the rows of dt. dt must contain a column
        /// named fullfilepath, or the row indexer throws. The method returns nothing. Only paste
        /// failures are caught and reported through Module.ShowError. Exceptions from the other
        /// automation calls are not caught, so they end the merge part-way with the temporary file
        /// still on disk. Windows Forms clipboard calls need a single-threaded apartment thread, so
        /// the caller must run this method on one.
        /// </summary>
        public static void MergeWordDocuments(DataTable dt, string outputFilepath)
        {
            // Empties the clipboard before any Word instance is created, so nothing placed there
            // before the merge is on it when the first copy is made.
            System.Windows.Forms.Clipboard.Clear();

            // collapseEnd (wdCollapseEnd) and storyUnit (wdStory) are passed unchanged to every
            // Collapse and EndKey call below. Change them here and all cursor moves change
            // together.
            object collapseEnd = 0;
            object storyUnit = 6;

            // Collects the source paths up front. List order is the merge order, and the index i
            // into this list is what the cap, the last-source test and the error message below all
            // refer to.
            List<string> filepaths = new List<string>();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each row adds exactly one entry and nothing is deduplicated, so a path listed
                // twice is merged twice. A DBNull cell becomes an empty string through ToString.
                filepaths.Add(dt.Rows[i]["fullfilepath"].ToString());
            }


            // Most phases below follow the same cycle: CreateWordApplication, fetch Documents from
            // OfficeHelper.WordApp, make Word visible and active with 200 ms pauses, open one
            // document, work, then SaveAs or Close with DisplayAlerts set to 0, and
            // QuitWordApplication. Only one document is open per cycle, which is why content moves
            // between documents through the clipboard. Calling QuitWordApplication here, before
            // the first create, starts the merge in the same state as every later cycle.
            OfficeHelper.QuitWordApplication();
            // originalOutputFilepath keeps the requested path for the final delete and move. From
            // here on, outputFilepath refers to the temporary file.
            string originalOutputFilepath = outputFilepath;
            // The temporary output keeps the directory and extension of the requested path but
            // gets a new GUID as its name, so reports\merged.docx becomes reports\<guid>.docx.
            // Every save and reopen below uses this path, and nothing is written to the requested
            // path until the move at the end. A bare file name has an empty directory part, so the
            // temporary file is then created relative to the current directory.
            outputFilepath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(outputFilepath), Guid.NewGuid().ToString() + System.IO.Path.GetExtension(outputFilepath));

            OfficeHelper.CreateWordApplication();
            // Passing GetProperty and InvokeMethod together lets the binder treat Documents as a
            // property read. Add on the returned collection then creates a new blank document,
            // which becomes the start of the output.
            object documents1 = OfficeHelper.WordApp.GetType().InvokeMember("Documents", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);
            object document = documents1.GetType().InvokeMember("Add", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, documents1, null);

            // The 200 ms pauses around Visible, the application's Activate and the document's
            // Activate are fixed waits that do not check Word's state. The same sequence is
            // repeated before each Open below.
            System.Threading.Thread.Sleep(200);
            OfficeHelper.WordApp.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, OfficeHelper.WordApp, new object[] { true });
            System.Threading.Thread.Sleep(200);
            OfficeHelper.WordApp.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);
            System.Threading.Thread.Sleep(200);
            document.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, document, null);
            System.Threading.Thread.Sleep(200);
            // Saving the blank document creates the temporary file on disk. Every later cycle
            // reopens the output from this file, so it has to exist before the first source is
            // pasted.
            document.GetType().InvokeMember("SaveAs", System.Reflection.BindingFlags.IgnoreReturn | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, document, new object[] { outputFilepath });

            object selection1 = OfficeHelper.WordApp.GetType().InvokeMember("Selection", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);
            // DisplayAlerts is set to 0 on the application here before quitting. The same
            // assignment comes before and after each Close further down.
            OfficeHelper.WordApp.GetType().InvokeMember("DisplayAlerts", System.Reflection.BindingFlags.IgnoreReturn | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, OfficeHelper.WordApp, new object[] { 0 });

            // After this quit, the output exists only as the saved temporary file. Each source
            // cycle reaches it again by calling Open on outputFilepath.
            OfficeHelper.QuitWordApplication();

            // maxPagesToFix limits how many sources are merged, counted by list index rather than
            // by pages. The loop breaks once i is greater than the cap, so a cap of 5 merges
            // indices 0 through 5, six files in all; with 10 sources, indices 6 to 9 are dropped.
            // The same value appears in both section-break tests, so the source at index
            // maxPagesToFix gets no trailing break. With the default of 12000000, only the last
            // source normally lacks one.
            int maxPagesToFix = 12000000;
            // sectionCount starts at 0, so for the first source every section in the output counts
            // as new. sectionCountObj stays null until a header pass with an existing slot, or the
            // footer step, reads the output's section count.
            int sectionCount = 0;
            object sectionCountObj = null;
            // When either RenMove flag is true, the cap drops to 5, with the effect traced above.
            if (SettingsHelper.RenMove || frmPurchase.RenMove)
            {
                maxPagesToFix = 5;
            }

            // sectionCount holds the output's section count as last recorded. Every later loop
            // over sections starts at sectionCount + 1, so only sections numbered above that count
            // are touched.
            for (int i = 0; i < filepaths.Count; i++)
            {
                if (i > maxPagesToFix)
                {
                    break;
                }

                // Writes each source path to the console before its cycles begin. Apart from the
                // error dialog on a failed paste, this is the only progress trace the method
                // gives.
                Console.WriteLine(filepaths[i]);

                OfficeHelper.CreateWordApplication();
                documents1 = OfficeHelper.WordApp.GetType().InvokeMember("Documents", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);

                System.Threading.Thread.Sleep(200);
                OfficeHelper.WordApp.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, OfficeHelper.WordApp, new object[] { true });
                System.Threading.Thread.Sleep(200);
                OfficeHelper.WordApp.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);
                System.Threading.Thread.Sleep(200);

                // Opens the source by path alone. The call sits outside any try, so a path that
                // cannot be opened throws out of the method and leaves the temporary file behind.
                document = documents1.GetType().InvokeMember("Open", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, documents1, new object[] { filepaths[i] });


                document.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, document, null);

                selection1 = OfficeHelper.WordApp.GetType().InvokeMember("Selection", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);

                // WholeStory selects the whole main text of the source, and Copy puts it on the
                // clipboard. The clipboard is cleared just before, so only this copy is on it. The
                // 1070 ms wait follows the Copy before the selection is touched again.
                selection1.GetType().InvokeMember("WholeStory", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, selection1, null);
                System.Windows.Forms.Clipboard.Clear();
                selection1.GetType().InvokeMember("Copy", System.Reflection.BindingFlags.InvokeMethod, null, selection1, null);
                System.Threading.Thread.Sleep(1070);

                selection1.GetType().InvokeMember("Collapse", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, selection1, new object[] { collapseEnd });
                selection1.GetType().InvokeMember("EndKey", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, selection1, new object[] { storyUnit, null });

                // Headers and footers are read from the first section of the source only. The
                // Headers count bounds the header loop below. The source is closed right after
                // this and reopened per header slot, so the counts are kept in locals rather than
                // read again later.
                object sections = document.GetType().InvokeMember("Sections", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, document, new object[] { 1 });
                object headers1 = sections.GetType().InvokeMember("Headers", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sections, null);
                object header1count = headers1.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, headers1, null);
                // The last header slot that exists; the section break goes in with its pass only.
                int lastHeaderIndex = 1;
                // Slot 1 is never tested here, so lastHeaderIndex stays 1 unless a higher slot
                // exists. For example, with a count of 3 where slot 2 does not exist and slot 3
                // does, the loop ends with 3; if neither exists, it stays 1. The header step
                // compares headerIndex against this value to decide in which pass the section
                // break goes in.
                for (int headerIndex = 2; headerIndex <= (int)header1count; headerIndex++)
                {
                    object header = sections.GetType().InvokeMember("Headers", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sections, new object[] { headerIndex });
                    if ((bool)header.GetType().InvokeMember("Exists", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, header, null))
                    {
                        lastHeaderIndex = headerIndex;
                    }
                }

                // The footer slot count is taken while the source is still open. It is checked
                // only after the body paste, to decide whether the footer step runs for this
                // source.
                object footers1 = sections.GetType().InvokeMember("Footers", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sections, null);
                object footers1Count = footers1.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, footers1, null);

                // Close is wrapped in a try with an empty catch, so a failed close does not stop
                // the merge. The DisplayAlerts assignment runs both before the close and again
                // after it, ahead of the quit.
                try
                {
                    OfficeHelper.WordApp.GetType().InvokeMember("DisplayAlerts", System.Reflection.BindingFlags.IgnoreReturn | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, OfficeHelper.WordApp, new object[] { 0 });
                    document.GetType().InvokeMember("Close", System.Reflection.BindingFlags.InvokeMethod, null, document, null);
                }
                catch { }
                OfficeHelper.WordApp.GetType().InvokeMember("DisplayAlerts", System.Reflection.BindingFlags.IgnoreReturn | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, OfficeHelper.WordApp, new object[] { 0 });


                // The body copied above has to survive this quit on the clipboard. No clipboard
                // call sits between here and the paste below, and adding one would lose the
                // source's content.
                OfficeHelper.QuitWordApplication();

                OfficeHelper.CreateWordApplication();
                documents1 = OfficeHelper.WordApp.GetType().InvokeMember("Documents", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);

                System.Threading.Thread.Sleep(200);
                OfficeHelper.WordApp.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, OfficeHelper.WordApp, new object[] { true });
                System.Threading.Thread.Sleep(200);
                OfficeHelper.WordApp.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);
                System.Threading.Thread.Sleep(200);

                // Reopens the temporary output. WholeStory, Collapse with collapseEnd and EndKey
                // with storyUnit put the insertion point at the end of the main story. The paste
                // therefore appends after all earlier content, including the section break left by
                // the previous source.
                document = documents1.GetType().InvokeMember("Open", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, documents1, new object[] { outputFilepath });
                document.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, document, null);

                selection1 = OfficeHelper.WordApp.GetType().InvokeMember("Selection", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);
                selection1.GetType().InvokeMember("WholeStory", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, selection1, null);
                selection1.GetType().InvokeMember("Collapse", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, selection1, new object[] { collapseEnd });
                selection1.GetType().InvokeMember("EndKey", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, selection1, new object[] { storyUnit, null });


                /***** PASTE WITH CONFIGURATION OPTION *****/
                System.Threading.Thread.Sleep(500);
                // The same paste type is reused by PasteAndFormat for the body here and for the
                // header and footer pastes below. A plain Paste takes no arguments.
                object pastetype = 16;
                // With KeepFormat set, the Selection is fetched again and PasteAndFormat is called
                // with pastetype. Otherwise a plain Paste goes into the selection already
                // positioned at the end. Either way the source body lands at the end of the
                // output.
                try
                {
                    if (Properties.Settings.Default.KeepFormat)
                    {
                        selection1 = OfficeHelper.WordApp.GetType().InvokeMember("Selection", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);
                        selection1.GetType().InvokeMember("PasteAndFormat", System.Reflection.BindingFlags.InvokeMethod, null, selection1, new object[] { pastetype });
                    }
                    else
                    {
                        selection1.GetType().InvokeMember("Paste", System.Reflection.BindingFlags.InvokeMethod, null, selection1, null);
                    }
                }
                catch (Exception ex)
                {
                    // A paste failure quits Word and the other Office applications through
                    // OfficeHelper, shows the error, and continues with the next source. The body
                    // save, the header and footer steps, the section break and the update of
                    // sectionCount are all skipped for this source, so the output on disk stays as
                    // it was last saved.
                    OfficeHelper.QuitWordApplication();
                    OfficeHelper.QuitOfficeApplications();
                    // The source is left out of the output, and the user is told which one.
                    Module.ShowError("Error could not combine " + filepaths[i] + " !", ex.ToString());
                    continue;
                }
                /*******/
                System.Threading.Thread.Sleep(1070);
                // Saves the output with the pasted body to the temporary path after a 1070 ms
                // wait. The header and footer steps reopen this saved file, so the save has to
                // come before the quit below.
                document.GetType().InvokeMember("SaveAs", System.Reflection.BindingFlags.IgnoreReturn | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, document, new object[] { outputFilepath });


                try
                {
                    OfficeHelper.WordApp.GetType().InvokeMember("DisplayAlerts", System.Reflection.BindingFlags.IgnoreReturn | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, OfficeHelper.WordApp, new object[] { 0 });
                    document.GetType().InvokeMember("Close", System.Reflection.BindingFlags.InvokeMethod, null, document, null);
                }
                catch { }
                OfficeHelper.WordApp.GetType().InvokeMember("DisplayAlerts", System.Reflection.BindingFlags.IgnoreReturn | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, OfficeHelper.WordApp, new object[] { 0 });

                OfficeHelper.QuitWordApplication();

                // The header step makes one pass per header slot of the source's first section,
                // from 1 up to the count read earlier. Each pass whose slot exists reopens the
                // source to copy that header and then reopens the output to paste it. A count of 3
                // with all slots present therefore means six open-and-quit cycles for headers
                // alone.
                for (int headerIndex = 1; headerIndex <= (int)header1count; headerIndex++)
                {
                    OfficeHelper.CreateWordApplication();
                    documents1 = OfficeHelper.WordApp.GetType().InvokeMember("Documents", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);

                    System.Threading.Thread.Sleep(200);
                    OfficeHelper.WordApp.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, OfficeHelper.WordApp, new object[] { true });
                    System.Threading.Thread.Sleep(200);
                    OfficeHelper.WordApp.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);
                    System.Threading.Thread.Sleep(200);

                    document = documents1.GetType().InvokeMember("Open", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, documents1, new object[] { filepaths[i] });
                    document.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, document, null);

                    selection1 = OfficeHelper.WordApp.GetType().InvokeMember("Selection", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);

                    sections = document.GetType().InvokeMember("Sections", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, document, new object[] { 1 });
                    headers1 = sections.GetType().InvokeMember("Headers", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sections, new object[] { headerIndex });
                    object header1Exists = headers1.GetType().InvokeMember("Exists", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, headers1, null);
                    // If this header slot does not exist in the source, nothing is copied or
                    // pasted for it, and sectionCountObj keeps its earlier value.
                    if ((bool)header1Exists)
                    {
                        // Clears the clipboard, then calls SetText until it no longer throws, then
                        // clears it again, so the header copy starts from a clipboard this process
                        // has just written to. The loop has no delay and no retry limit: it keeps
                        // trying for as long as SetText throws.
                        System.Windows.Forms.Clipboard.Clear();
                        while (true)
                        {
                            try
                            {
                                System.Windows.Forms.Clipboard.SetText("a");
                                break;
                            }
                            catch
                            {
                                continue;
                            }
                        }
                        System.Windows.Forms.Clipboard.Clear();

                        // The header's Range is widened with WholeStory to the whole header story,
                        // then selected and copied. As after the body copy, a 1070 ms wait
                        // follows.
                        object range = headers1.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, headers1, null);
                        range.GetType().InvokeMember("WholeStory", System.Reflection.BindingFlags.InvokeMethod, null, range, null);
                        range.GetType().InvokeMember("Select", System.Reflection.BindingFlags.InvokeMethod, null, range, null);
                        range.GetType().InvokeMember("Copy", System.Reflection.BindingFlags.InvokeMethod, null, range, null);
                        System.Threading.Thread.Sleep(1070);


                        try
                        {
                            OfficeHelper.WordApp.GetType().InvokeMember("DisplayAlerts", System.Reflection.BindingFlags.IgnoreReturn | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, OfficeHelper.WordApp, new object[] { 0 });
                            document.GetType().InvokeMember("Close", System.Reflection.BindingFlags.InvokeMethod, null, document, null);
                        }
                        catch { }
                        OfficeHelper.WordApp.GetType().InvokeMember("DisplayAlerts", System.Reflection.BindingFlags.IgnoreReturn | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, OfficeHelper.WordApp, new object[] { 0 });

                        // The source is closed and Word quit before the output is opened, so only
                        // one document is ever open while the header sits on the clipboard.
                        OfficeHelper.QuitWordApplication();

                        OfficeHelper.CreateWordApplication();
                        documents1 = OfficeHelper.WordApp.GetType().InvokeMember("Documents", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);

                        System.Threading.Thread.Sleep(200);
                        OfficeHelper.WordApp.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, OfficeHelper.WordApp, new object[] { true });
                        System.Threading.Thread.Sleep(200);
                        OfficeHelper.WordApp.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);
                        System.Threading.Thread.Sleep(200);

                        document = documents1.GetType().InvokeMember("Open", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, documents1, new object[] { outputFilepath });
                        document.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, document, null);

                        // sectionCountObj receives the number of sections in the output. It is the
                        // upper bound for the section loops below and later becomes the new value
                        // of sectionCount.
                        object allSections = document.GetType().InvokeMember("Sections", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, document, null);
                        sectionCountObj = allSections.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, allSections, null);

                        // LinkToPrevious is set to false on header indexes 1 to 3 of every section
                        // in the output, not only the new ones, so each section keeps its own
                        // header when the new headers are pasted below. This runs on every header
                        // pass, so sections from earlier sources are unlinked again each time.
                        for (int sectionIndex = 1; sectionIndex <= (int)sectionCountObj; sectionIndex++)
                        {
                            object section = document.GetType().InvokeMember("Sections", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, document, new object[] { sectionIndex });
                            for (int headerType = 1; headerType <= 3; headerType++)
                            {
                                object sectionHeader = section.GetType().InvokeMember("Headers", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, section, new object[] { headerType });
                                sectionHeader.GetType().InvokeMember("LinkToPrevious", System.Reflection.BindingFlags.SetProperty, null, sectionHeader, new object[] { false });
                            }
                        }

                        // Only sections added since sectionCount was set are touched. For example,
                        // if the output had 3 sections and now has 5, sections 4 and 5 are
                        // processed.
                        for (int sectionIndex = sectionCount + 1; sectionIndex <= (int)sectionCountObj; sectionIndex++)
                        {
                            // Each new section is fetched by index, and Headers(headerIndex) picks
                            // the same slot the source header was copied from, so slot numbers
                            // line up between source and output.
                            sections = document.GetType().InvokeMember("Sections", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, document, new object[] { sectionIndex });
                            object header = sections.GetType().InvokeMember("Headers", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sections, new object[] { headerIndex });

                            if (Properties.Settings.Default.CopyHeaders)
                            {
                                header.GetType().InvokeMember("LinkToPrevious", System.Reflection.BindingFlags.SetProperty, null, header, new object[] { false });
                            }

                            // With ResetNumering set, only the first new section has its page
                            // numbering restarted at 1, through the PageNumbers of the slot being
                            // handled, and later new sections continue from it. For example, if
                            // sectionCount is 3 and the output now has 5 sections, section 4
                            // restarts at 1 and section 5 follows on.
                            if (Properties.Settings.Default.ResetNumering)
                            {
                                if (sectionIndex == sectionCount + 1)
                                {
                                    object pageNumbers = header.GetType().InvokeMember("PageNumbers", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, header, null);
                                    pageNumbers.GetType().InvokeMember("RestartNumberingAtSection", System.Reflection.BindingFlags.SetProperty, null, pageNumbers, new object[] { true });
                                    pageNumbers.GetType().InvokeMember("StartingNumber", System.Reflection.BindingFlags.SetProperty, null, pageNumbers, new object[] { 1 });
                                }
                            }

                            // With CopyHeaders set, the copied header is pasted over the header at
                            // slot headerIndex in each new section, after its range is widened to
                            // the whole story and selected. Every new section gets the same
                            // header, the one from the source's first section. A failing paste is
                            // swallowed, so that section keeps its header and the loop moves on.
                            if (Properties.Settings.Default.CopyHeaders)
                            {
                                object headerRange = header.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, header, null);
                                headerRange.GetType().InvokeMember("WholeStory", System.Reflection.BindingFlags.InvokeMethod, null, headerRange, null);
                                headerRange.GetType().InvokeMember("Select", System.Reflection.BindingFlags.InvokeMethod, null, headerRange, null);
                                try
                                {
                                    if (Properties.Settings.Default.KeepFormat)
                                    {
                                        headerRange.GetType().InvokeMember("PasteAndFormat", System.Reflection.BindingFlags.InvokeMethod, null, headerRange, new object[] { pastetype });
                                    }
                                    else
                                    {
                                        headerRange.GetType().InvokeMember("Paste", System.Reflection.BindingFlags.InvokeMethod, null, headerRange, null);
                                    }
                                    System.Threading.Thread.Sleep(1070);
                                }
                                catch { }
                            }
                        }

                        // Rewrites every NUMPAGES field in the header as a SECTIONPAGES field. A
                        // total-page count then shows the count for its own section instead of the
                        // whole merged file.
                        if (Properties.Settings.Default.ReplaceNumPages)
                        {
                            // The upper bound is fixed from sectionCountObj before the loop
                            // starts. The inner loop on ix runs exactly once, for the current
                            // headerIndex.
                            int lastSectionIndex = (int)sectionCountObj;
                            for (int sectionIndex = sectionCount + 1; sectionIndex <= lastSectionIndex; sectionIndex++)
                            {
                                sections = document.GetType().InvokeMember("Sections", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, document, new object[] { sectionIndex });
                                for (int ix = headerIndex; ix <= headerIndex; ix++)
                                {
                                    object sectionHeaders = sections.GetType().InvokeMember("Headers", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sections, new object[] { ix });

                                    object range1 = sectionHeaders.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sectionHeaders, null);
                                    object allFields1 = range1.GetType().InvokeMember("Fields", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, range1, null);
                                    object allFields1Count = allFields1.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, allFields1, null);

                                    // emptyFieldType is passed as the Type argument of Fields.Add,
                                    // together with SECTIONPAGES as the Text argument and false
                                    // for PreserveFormatting.
                                    object emptyFieldType = -1;
                                    int fieldIndex = 1;
                                    int fieldCountIncrement = 0;
                                    sectionHeaders = sections.GetType().InvokeMember("Headers", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sections, new object[] { ix });

                                    range1 = sectionHeaders.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sectionHeaders, null);
                                    allFields1 = range1.GetType().InvokeMember("Fields", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, range1, null);
                                    allFields1Count = allFields1.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, allFields1, null);

                                    bool endWhile = false;

                                    // fieldIndex is 1-based. The loop ends once fieldIndex is
                                    // past the current field count, so an empty header ends it on
                                    // the first pass.
                                    while (endWhile == false)
                                    {

                                        // Each pass waits 300 ms, turns ShowFieldCodes on for the
                                        // active window, and then reads the header's Fields
                                        // collection again. Replacing a field changes the
                                        // collection, so a reference or count kept from an earlier
                                        // pass would no longer match.
                                        System.Threading.Thread.Sleep(300);
                                        object activeWindowObj = document.GetType().InvokeMember("ActiveWindow", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, document, null);
                                        object activeView = activeWindowObj.GetType().InvokeMember("View", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, activeWindowObj, null);
                                        activeView.GetType().InvokeMember("ShowFieldCodes", System.Reflection.BindingFlags.SetProperty, null, activeView, new object[] { true });

                                        sectionHeaders = sections.GetType().InvokeMember("Headers", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sections, new object[] { ix });

                                        range1 = sectionHeaders.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sectionHeaders, null);
                                        allFields1 = range1.GetType().InvokeMember("Fields", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, range1, null);
                                        allFields1Count = allFields1.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, allFields1, null);

                                        int fieldCountBefore = (int)allFields1Count;
                                        if (fieldIndex > fieldCountBefore)
                                        {
                                            endWhile = true;
                                        }
                                        if (endWhile == false)
                                        {
                                            // Fields(fieldIndex) is taken from the freshly read
                                            // range, and its Type is compared with
                                            // numPagesFieldType. Fields of any other type are left
                                            // as they are, and only the index moves on.
                                            object headerField = range1.GetType().InvokeMember("Fields", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, range1, new object[] { fieldIndex });
                                            object headerFieldType = headerField.GetType().InvokeMember("Type", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, headerField, null);

                                            // NUMPAGES field
                                            int numPagesFieldType = 26;

                                            if ((int)headerFieldType == numPagesFieldType)
                                            {
                                                // The new field goes where the old one was. Code
                                                // gives the range of the field's code, the field is
                                                // deleted, and that range is collapsed to its own
                                                // Start with SetRange(start, start). Fields.Add on
                                                // the document then inserts a new field at that
                                                // point with SECTIONPAGES as its text, and Update
                                                // refreshes its result.
                                                object headerFieldCode = headerField.GetType().InvokeMember("Code", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, headerField, null);
                                                headerField.GetType().InvokeMember("Delete", System.Reflection.BindingFlags.InvokeMethod, null, headerField, null);
                                                object start = headerFieldCode.GetType().InvokeMember("Start", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, headerFieldCode, null);
                                                headerFieldCode.GetType().InvokeMember("SetRange", System.Reflection.BindingFlags.InvokeMethod, null, headerFieldCode, new object[] { start, start });
                                                string strReplace = "SECTIONPAGES";

                                                object objFields = document.GetType().InvokeMember("Fields", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, document, null, null);
                                                object newField = objFields.GetType().InvokeMember("Add", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, objFields, new object[] { headerFieldCode, emptyFieldType, strReplace, false });
                                                newField.GetType().InvokeMember("Update", System.Reflection.BindingFlags.InvokeMethod, null, newField, null);
                                            }

                                            // After a possible replacement, the field count is
                                            // read again through a fresh Headers, Range and Fields
                                            // chain, so the step below can compare the counts from
                                            // before and after.
                                            sectionHeaders = sections.GetType().InvokeMember("Headers", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sections, new object[] { ix });
                                            range1 = sectionHeaders.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sectionHeaders, null);
                                            allFields1 = range1.GetType().InvokeMember("Fields", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, range1, null);
                                            allFields1Count = allFields1.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, allFields1, null);
                                            int fieldCountAfter = (int)allFields1Count;

                                            // The step size follows the change in field count. For
                                            // example, with 3 fields before and 3 after a
                                            // replacement, the change is 0 and fieldIndex moves
                                            // from 2 to 3. If the count grew from 3 to 4, the
                                            // change is 1 and fieldIndex moves from 2 to 4,
                                            // skipping the field just added.
                                            fieldCountIncrement = fieldCountAfter - fieldCountBefore;


                                            if (fieldCountIncrement == 0)
                                            {
                                                fieldIndex = fieldIndex + 1;
                                            }
                                            else
                                            {
                                                fieldIndex = fieldIndex + fieldCountIncrement + 1;
                                            }

                                        }

                                    }

                                }

                            }
                        }

                        // When footers are not copied, this source's handling of the output ends
                        // with the last existing header slot. When they are, the section break is
                        // inserted in the footer step further down instead.
                        if (!(Properties.Settings.Default.CopyFooters) && headerIndex == lastHeaderIndex)
                        {
                            // Field codes are switched off before the break, undoing the
                            // ShowFieldCodes setting that each replacement pass turned on.
                            System.Threading.Thread.Sleep(300);
                            object activeWindowObj = document.GetType().InvokeMember("ActiveWindow", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, document, null);
                            object activeView = activeWindowObj.GetType().InvokeMember("View", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, activeWindowObj, null);
                            activeView.GetType().InvokeMember("ShowFieldCodes", System.Reflection.BindingFlags.SetProperty, null, activeView, new object[] { false });

                            // Only a source that is neither last in the list nor at the cap index
                            // gets a break. With 4 sources and the default cap, breaks follow
                            // indices 0, 1 and 2, and index 3 ends the output.
                            if (i != filepaths.Count - 1 && i != maxPagesToFix)
                            {
                                // \\endofdoc is a predefined Word bookmark for the end of the
                                // document, so its Range is the end of the main story. A next-page
                                // section break inserted there opens a new, empty section, where
                                // the next source's body is pasted and where that source's section
                                // loops start.
                                object endOfDoc = "\\endofdoc";
                                // section break, next page
                                object sectionBreakNextPage = 2;

                                object bookmark = document.GetType().InvokeMember("Bookmarks", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, document, new object[] { endOfDoc });
                                object bookmarkRange = bookmark.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, bookmark, null);
                                bookmarkRange.GetType().InvokeMember("InsertBreak", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, bookmarkRange, new object[] { sectionBreakNextPage });

                                // Both branches end by moving the selection to the end of the main
                                // story with the shared collapseEnd and storyUnit values. They
                                // differ only in whether a break is inserted first.
                                selection1 = OfficeHelper.WordApp.GetType().InvokeMember("Selection", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, OfficeHelper.WordApp, null);
                                selection1.GetType().InvokeMember("WholeStory", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, selection1, null);
                                selection1.GetType().InvokeMember("Collapse", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, selection1, new object[] { collapseEnd });
                                selection1.GetType().InvokeMember("EndKey", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, selection1, new object[] { storyUnit, null });
                            }
                            else
                            {
                                selection1 = OfficeHelper.WordApp.GetType().InvokeMember("Selection", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, OfficeHelper.WordApp, null);
                                selection1.GetType().InvokeMember("WholeStory", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, selection1, null);
                                selection1.GetType().InvokeMember("Collapse", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, selection1, new object[] { collapseEnd });
                                selection1.GetType().InvokeMember("EndKey", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, selection1, new object[] { storyUnit, null });
                            }
                        }

                        // Saves the result of this header pass to the temporary path before
                        // closing. The next header pass, or the footer step, reopens this file.
                        document.GetType().InvokeMember("SaveAs", System.Reflection.BindingFlags.IgnoreReturn | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, document, new object[] { outputFilepath });

                        try
                        {
                            OfficeHelper.WordApp.GetType().InvokeMember("DisplayAlerts", System.Reflection.BindingFlags.IgnoreReturn | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, OfficeHelper.WordApp, new object[] { 0 });
                            document.GetType().InvokeMember("Close", System.Reflection.BindingFlags.InvokeMethod, null, document, null);
                        }
                        catch { }
                        OfficeHelper.WordApp.GetType().InvokeMember("DisplayAlerts", System.Reflection.BindingFlags.IgnoreReturn | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, OfficeHelper.WordApp, new object[] { 0 });

                        OfficeHelper.QuitWordApplication();
                    }
                }

                // Without the footer step, sectionCount becomes the section count read in the
                // header step. The footer step visits the sections numbered above sectionCount and
                // records the count itself.
                if (!Properties.Settings.Default.CopyFooters)
                {
                    sectionCount = (int)sectionCountObj;
                }

                // The footer step handles only footer slot 1 of the source's first section, and it
                // runs only when the source reported at least one footer slot. It follows the same
                // copy, quit, reopen and paste cycle as a header pass.
                if (Properties.Settings.Default.CopyFooters)
                {
                    int footerIndex = 1;
                    if (footerIndex <= (int)footers1Count)
                    {
                        OfficeHelper.CreateWordApplication();
                        documents1 = OfficeHelper.WordApp.GetType().InvokeMember("Documents", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);

                        System.Threading.Thread.Sleep(200);
                        OfficeHelper.WordApp.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, OfficeHelper.WordApp, new object[] { true });
                        System.Threading.Thread.Sleep(200);
                        OfficeHelper.WordApp.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);
                        System.Threading.Thread.Sleep(200);

                        document = documents1.GetType().InvokeMember("Open", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, documents1, new object[] { filepaths[i] });
                        document.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, document, null);

                        selection1 = OfficeHelper.WordApp.GetType().InvokeMember("Selection", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);

                        sections = document.GetType().InvokeMember("Sections", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, document, new object[] { 1 });
                        footers1 = sections.GetType().InvokeMember("Footers", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sections, new object[] { footerIndex });
                        object range = footers1.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, footers1, null);
                        // The footer range is selected, then the clipboard is cleared and Copy is
                        // called. Unlike the header copy, there is no SetText retry loop and the
                        // range is not widened with WholeStory. Collapse then shrinks the range to
                        // its end before the source is closed.
                        range.GetType().InvokeMember("Select", System.Reflection.BindingFlags.InvokeMethod, null, range, null);
                        System.Windows.Forms.Clipboard.Clear();
                        range.GetType().InvokeMember("Copy", System.Reflection.BindingFlags.InvokeMethod, null, range, null);
                        System.Threading.Thread.Sleep(1070);
                        range.GetType().InvokeMember("Collapse", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, range, new object[] { collapseEnd });

                        try
                        {
                            OfficeHelper.WordApp.GetType().InvokeMember("DisplayAlerts", System.Reflection.BindingFlags.IgnoreReturn | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, OfficeHelper.WordApp, new object[] { 0 });
                            document.GetType().InvokeMember("Close", System.Reflection.BindingFlags.InvokeMethod, null, document, null);
                        }
                        catch { }
                        OfficeHelper.WordApp.GetType().InvokeMember("DisplayAlerts", System.Reflection.BindingFlags.IgnoreReturn | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, OfficeHelper.WordApp, new object[] { 0 });

                        OfficeHelper.QuitWordApplication();

                        OfficeHelper.CreateWordApplication();
                        documents1 = OfficeHelper.WordApp.GetType().InvokeMember("Documents", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);

                        System.Threading.Thread.Sleep(200);
                        OfficeHelper.WordApp.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, OfficeHelper.WordApp, new object[] { true });
                        System.Threading.Thread.Sleep(200);
                        OfficeHelper.WordApp.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);
                        System.Threading.Thread.Sleep(200);

                        document = documents1.GetType().InvokeMember("Open", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, documents1, new object[] { outputFilepath });
                        document.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, document, null);

                        object allSections = document.GetType().InvokeMember("Sections", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, document, null);
                        // The output's section count is read again here. It is the upper bound of
                        // the footer loops and, further down, the new value of sectionCount.
                        sectionCountObj = allSections.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, allSections, null);

                        // The loop starts at sectionCount + 1, as in the header step. The header
                        // step does not update sectionCount while footers are copied, so both
                        // steps see the same set of new sections for this source.
                        for (int sectionIndex = sectionCount + 1; sectionIndex <= (int)sectionCountObj; sectionIndex++)
                        {
                            sections = document.GetType().InvokeMember("Sections", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, document, new object[] { sectionIndex });
                            object footer = sections.GetType().InvokeMember("Footers", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sections, new object[] { footerIndex });

                            // The unlink is done only in the first new section. While its footer
                            // is linked, pasting into it rewrites the previous document's footer.
                            if (sectionIndex == sectionCount + 1 && Properties.Settings.Default.CopyFooters)
                            {
                                footer.GetType().InvokeMember("LinkToPrevious", System.Reflection.BindingFlags.SetProperty, null, footer, new object[] { false });
                            }

                            // The same restart rule as in the header step, applied to the
                            // PageNumbers of footer slot 1 in the first new section.
                            if (Properties.Settings.Default.ResetNumering)
                            {
                                if (sectionIndex == sectionCount + 1)
                                {
                                    object pageNumbers = footer.GetType().InvokeMember("PageNumbers", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, footer, null);
                                    pageNumbers.GetType().InvokeMember("RestartNumberingAtSection", System.Reflection.BindingFlags.SetProperty, null, pageNumbers, new object[] { true });
                                    pageNumbers.GetType().InvokeMember("StartingNumber", System.Reflection.BindingFlags.SetProperty, null, pageNumbers, new object[] { 1 });
                                }
                            }

                            // Footer slot 1 of each new section is selected and the copied footer
                            // is pasted over it, with PasteAndFormat or Paste depending on
                            // KeepFormat. A failing paste is swallowed and the loop goes on to the
                            // next section.
                            if (Properties.Settings.Default.CopyFooters)
                            {
                                object footerRange = footer.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, footer, null);
                                footerRange.GetType().InvokeMember("Select", System.Reflection.BindingFlags.InvokeMethod, null, footerRange, null);
                                try
                                {
                                    if (Properties.Settings.Default.KeepFormat)
                                    {
                                        footerRange.GetType().InvokeMember("PasteAndFormat", System.Reflection.BindingFlags.InvokeMethod, null, footerRange, new object[] { pastetype });
                                    }
                                    else
                                    {
                                        footerRange.GetType().InvokeMember("Paste", System.Reflection.BindingFlags.InvokeMethod, null, footerRange, null);
                                    }
                                    System.Threading.Thread.Sleep(1070);
                                }
                                catch { }
                            }
                        }

                        // Document.Content is selected, then collapsed to its end and moved with
                        // EndKey, so the selection marks the end of the main story. The section
                        // break further down is inserted at this selection.
                        object content = document.GetType().InvokeMember("Content", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, document, null);
                        content.GetType().InvokeMember("Select", System.Reflection.BindingFlags.InvokeMethod, null, content, null);
                        selection1 = OfficeHelper.WordApp.GetType().InvokeMember("Selection", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);
                        selection1.GetType().InvokeMember("Collapse", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, selection1, new object[] { collapseEnd });
                        selection1.GetType().InvokeMember("EndKey", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, selection1, new object[] { storyUnit, null });

                        // This NUMPAGES replacement matches the header one field by field, but
                        // works on footer slot 1 of each new section. The header loop describes
                        // how fieldIndex advances.
                        if (Properties.Settings.Default.ReplaceNumPages)
                        {
                            int lastSectionIndex = (int)sectionCountObj;
                            for (int sectionIndex = sectionCount + 1; sectionIndex <= lastSectionIndex; sectionIndex++)
                            {
                                sections = document.GetType().InvokeMember("Sections", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, document, new object[] { sectionIndex });
                                for (int ix = footerIndex; ix <= footerIndex; ix++)
                                {

                                    footers1 = sections.GetType().InvokeMember("Footers", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sections, new object[] { ix });

                                    object range1 = footers1.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, footers1, null);
                                    object allFields1 = range1.GetType().InvokeMember("Fields", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, range1, null);
                                    object allFields1Count = allFields1.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, allFields1, null);

                                    object emptyFieldType = -1;
                                    int fieldIndex = 1;
                                    int fieldCountIncrement = 0;
                                    footers1 = sections.GetType().InvokeMember("Footers", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sections, new object[] { ix });

                                    range1 = footers1.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, footers1, null);
                                    allFields1 = range1.GetType().InvokeMember("Fields", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, range1, null);
                                    allFields1Count = allFields1.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, allFields1, null);

                                    bool endWhile = false;

                                    while (endWhile == false)
                                    {

                                        System.Threading.Thread.Sleep(300);
                                        object activeWindowObj = document.GetType().InvokeMember("ActiveWindow", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, document, null);
                                        object activeView = activeWindowObj.GetType().InvokeMember("View", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, activeWindowObj, null);
                                        activeView.GetType().InvokeMember("ShowFieldCodes", System.Reflection.BindingFlags.SetProperty, null, activeView, new object[] { true });

                                        footers1 = sections.GetType().InvokeMember("Footers", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sections, new object[] { ix });

                                        range1 = footers1.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, footers1, null);
                                        allFields1 = range1.GetType().InvokeMember("Fields", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, range1, null);
                                        allFields1Count = allFields1.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, allFields1, null);

                                        int fieldCountBefore = (int)allFields1Count;
                                        // An empty footer, or one whose fields have all been
                                        // passed, ends the loop once fieldIndex is greater than
                                        // the count just read.
                                        if (fieldIndex > fieldCountBefore)
                                        {
                                            endWhile = true;
                                        }
                                        if (endWhile == false)
                                        {
                                            object footerField = range1.GetType().InvokeMember("Fields", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, range1, new object[] { fieldIndex });
                                            object footerFieldType = footerField.GetType().InvokeMember("Type", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, footerField, null);

                                            // NUMPAGES field
                                            int numPagesFieldType = 26;

                                            if ((int)footerFieldType == numPagesFieldType)
                                            {
                                                object footerFieldCode = footerField.GetType().InvokeMember("Code", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, footerField, null);
                                                footerField.GetType().InvokeMember("Delete", System.Reflection.BindingFlags.InvokeMethod, null, footerField, null);
                                                object start = footerFieldCode.GetType().InvokeMember("Start", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, footerFieldCode, null);
                                                footerFieldCode.GetType().InvokeMember("SetRange", System.Reflection.BindingFlags.InvokeMethod, null, footerFieldCode, new object[] { start, start });
                                                string strReplace = "SECTIONPAGES";

                                                object objFields = document.GetType().InvokeMember("Fields", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, document, null, null);
                                                object newField = objFields.GetType().InvokeMember("Add", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, objFields, new object[] { footerFieldCode, emptyFieldType, strReplace, false });
                                                newField.GetType().InvokeMember("Update", System.Reflection.BindingFlags.InvokeMethod, null, newField, null);
                                            }

                                            footers1 = sections.GetType().InvokeMember("Footers", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, sections, new object[] { ix });
                                            range1 = footers1.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, footers1, null);
                                            allFields1 = range1.GetType().InvokeMember("Fields", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, range1, null);
                                            allFields1Count = allFields1.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, allFields1, null);
                                            int fieldCountAfter = (int)allFields1Count;

                                            fieldCountIncrement = fieldCountAfter - fieldCountBefore;


                                            if (fieldCountIncrement == 0)
                                            {
                                                fieldIndex = fieldIndex + 1;
                                            }
                                            else
                                            {
                                                fieldIndex = fieldIndex + fieldCountIncrement + 1;
                                            }

                                        }

                                    }

                                    // Collapses the last footer range read in the loop to its end
                                    // once all of its fields have been checked.
                                    range1.GetType().InvokeMember("Collapse", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, range1, new object[] { collapseEnd });
                                }

                            }
                        }

                        System.Threading.Thread.Sleep(300);
                        object activeWindowObj2 = document.GetType().InvokeMember("ActiveWindow", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, document, null);
                        object activeView2 = activeWindowObj2.GetType().InvokeMember("View", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, activeWindowObj2, null);
                        activeView2.GetType().InvokeMember("ShowFieldCodes", System.Reflection.BindingFlags.SetProperty, null, activeView2, new object[] { false });

                        // Uses the same last-source and cap test as the header step. Here the
                        // break goes in at the current selection, the end of the main story set
                        // above, instead of at the \\endofdoc bookmark.
                        if (i != filepaths.Count - 1 && i != maxPagesToFix)
                        {
                            // section break, next page
                            object sectionBreakNextPage = 2;
                            selection1.GetType().InvokeMember("InsertBreak", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, selection1, new object[] { sectionBreakNextPage });

                            selection1 = OfficeHelper.WordApp.GetType().InvokeMember("Selection", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, OfficeHelper.WordApp, null);
                            selection1.GetType().InvokeMember("Collapse", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, selection1, new object[] { collapseEnd });
                            selection1.GetType().InvokeMember("EndKey", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, selection1, new object[] { storyUnit, null });
                        }
                        else
                        {
                            selection1.GetType().InvokeMember("Collapse", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, selection1, new object[] { collapseEnd });
                            selection1.GetType().InvokeMember("EndKey", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.InvokeMethod, null, selection1, new object[] { storyUnit, null });
                        }

                        // sectionCount takes the count that was read before the break was
                        // inserted. For example, if the output has 5 sections after this source,
                        // the break adds section 6 and sectionCount becomes 5, so the next
                        // source's loops start at section 6, where its body is pasted.
                        sectionCount = (int)sectionCountObj;

                        // Saves the output with footers, replaced fields and the break in place to
                        // the temporary path, which the next source's body cycle reopens.
                        document.GetType().InvokeMember("SaveAs", System.Reflection.BindingFlags.IgnoreReturn | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, document, new object[] { outputFilepath });

                        try
                        {
                            OfficeHelper.WordApp.GetType().InvokeMember("DisplayAlerts", System.Reflection.BindingFlags.IgnoreReturn | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, OfficeHelper.WordApp, new object[] { 0 });
                            document.GetType().InvokeMember("Close", System.Reflection.BindingFlags.InvokeMethod, null, document, null);
                        }
                        catch { }
                        OfficeHelper.WordApp.GetType().InvokeMember("DisplayAlerts", System.Reflection.BindingFlags.IgnoreReturn | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, OfficeHelper.WordApp, new object[] { 0 });

                        OfficeHelper.QuitWordApplication();
                    }
                }
            }

            // Quits Word once more after the loop, whichever path the last source took through the
            // steps above.
            OfficeHelper.QuitWordApplication();

            // File.Move throws if the destination exists, so any file already at the requested
            // path is deleted first. The temporary file is then renamed to the requested path, and
            // its GUID name is gone.
            if (File.Exists(originalOutputFilepath))
            {
                File.Delete(originalOutputFilepath);
            }
            if (File.Exists(outputFilepath))
            {
                File.Move(outputFilepath, originalOutputFilepath);
            }

        }
    }
}
