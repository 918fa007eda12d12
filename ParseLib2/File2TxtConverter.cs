/*
 * Converts a résumé file into a file at a destination path, choosing the method by the source's
 * extension. Word-processor formats go through Aspose.Words, mail through Aspose.Email, worksheets
 * through Aspose.Cells, and PDF through a PDF text extractor. MHT goes through a WebBrowser
 * control or an external console program, and TXT and HTML are only re-encoded. Convert2Txt is the
 * single entry point, and the private converters and HTML2TXT serve it. The output is not always
 * plain text: the MHT and HTML routes write HTML, and the worksheet route writes label:value
 * lines.
 */
using System;
using System.IO;
using Aspose.Cells;
using PdfToText;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using Aspose.Email.Mail;
using Aspose.Words;

namespace ParseLib2
{
    public class File2TxtConverter
    {
        /// <summary>
        /// Browser control for the STA path of convertMht2Txt; a new one is created per conversion
        /// and disposed once the page body is written.
        /// </summary>
        static WebBrowser wb;        
        /// <summary>
        /// Set by wb_DocumentCompleted and polled by the wait loop in convertMht2Txt; it is reset
        /// before each navigation.
        /// </summary>
        static bool completed = false;

        /// <summary>
        /// Returns false on failure. The Word-document, worksheet and unsupported branches then set
        /// error, but the MHT branch can return false with error unchanged. Exceptions outside the
        /// Word-document try block reach the caller, such as those from file reads, mail loading or
        /// PDF extraction.
        /// </summary>
        public static bool Convert2Txt(string sourceFileName, string destFileName, ref string error)
        {
            bool result = true;
            // Lower-casing lets extensions such as .DOC match; a name with no extension yields an
            // empty string and lands in the unsupported branch.
            string ext = Path.GetExtension(sourceFileName).ToLower();
            Logger.WriteLog(string.Format("ext is {0}", ext));
            if (".mht" == ext)
            {
                result = convertMht2Txt(sourceFileName, destFileName, ref error);                
            }
            else if (".wps" == ext || ".doc" == ext || ".docx" == ext || ".rtf" == ext)
            {
                // The whole file is decoded as text only to look for a MIME header, so Word-type
                // files that are in fact saved mail messages take the mail route.
                string contents = File.ReadAllText(sourceFileName);
                if (contents.Contains("MIME-Version") || contents.Contains("mime-version"))
                {
                    MailMessage msg = MailMessage.Load(sourceFileName);
                    // The body is written as it is, without the HTML2TXT pass that the .eml and
                    // .msg branch applies.
                    File.WriteAllText(destFileName, msg.Body);
                    result = true;
                }
                else
                {
                    try
                    {
                        // FileShare.ReadWrite lets the document be read while another program
                        // still has it open for writing.
                        using (FileStream fs = new FileStream(sourceFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            Document doc = new Document(fs);

                            doc.Save(destFileName, Aspose.Words.SaveFormat.Text);
                        }
                        result = true;
                    }
                    catch (Exception exception)
                    {
                        result = false;
                        error = exception.Message;
                    }
                }
            }
            else if (".txt" == ext)
            {
                // The source is always decoded as GB2312, whatever its real encoding, and written
                // back as UTF-8.
                string contents = File.ReadAllText(sourceFileName, System.Text.Encoding.GetEncoding("gb2312"));
                File.WriteAllText(destFileName, contents, System.Text.Encoding.UTF8);                
                result = true;
            }
            else if (".pdf" == ext)
            {
                // The converter's return value is ignored, so this branch reports success unless
                // the PDF extractor throws.
                ConvertPdf2Txt(sourceFileName, destFileName, ref error);                                
                result = true;
            }
            else if (".htm" == ext || ".html" == ext)
            {
                result = convertHTML2Txt(sourceFileName, destFileName, ref error);
            }
            else if (".eml" == ext || ".msg" == ext)
            {
                MailMessage msg = MailMessage.Load(sourceFileName);
                File.WriteAllText(destFileName, HTML2TXT(msg.Body));
                result = true;
            }
            else if (".xls" == ext)
            {
                // Only .xls is listed, so .xlsx and any other extension fall through to the
                // unsupported branch.
                result = ConvertXls2Txt(sourceFileName, destFileName, ref error);                
            }
            else
            {
                result = false;
                error = "不支持的文件格式";
            }
            return result;
        }

        /// <summary>
        /// The WebBrowser control needs an STA thread, so on any other thread the work is handed to
        /// WebBrowserConsole.exe. The STA path writes the page body's HTML rather than plain text.
        /// The method returns true except when the console program is absent.
        /// </summary>
        private static bool convertMht2Txt(string sourceFileName, string destFileName, ref string error)
        {
            bool result = true;
            ApartmentState apartmentState = Thread.CurrentThread.GetApartmentState();
            if (apartmentState == ApartmentState.STA)
            {
                wb = new WebBrowser();
                wb.ScriptErrorsSuppressed = true;
                wb.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(wb_DocumentCompleted);
                // Cleared before navigating so that a flag left set by an earlier conversion
                // cannot end the wait at once.
                completed = false;
                wb.Navigate(string.Format("file:///{0}", sourceFileName));
                // Pumps the message loop every 100 ms so the control can load the page and raise
                // DocumentCompleted on this thread; the loop has no time limit and ends only when
                // the handler sets the flag.
                while (!completed)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                File.WriteAllText(destFileName, wb.Document.Body.InnerHtml);
                wb.Dispose();
            }
            else
            {
                // A relative name, so the program is looked for in the current working directory;
                // if it is absent, false is returned with error unchanged.
                if (!File.Exists("WebBrowserConsole.exe"))
                {
                    return false;
                }

                Process p = new Process();
                p.StartInfo.FileName = "WebBrowserConsole.exe";
                p.StartInfo.Arguments = string.Format("\"{0}\" \"{1}\" {2}", sourceFileName, destFileName, "html");
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.Start();
                // Blocks until the child process exits; its exit code is not read, so result stays
                // true.
                p.WaitForExit();
                p.Dispose();
            }
            return result;
        }

        static void wb_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            completed = true;
        }

        /// <summary>
        /// Copies the HTML as it is and changes only its character encoding. The file is first
        /// decoded with the default encoding just to look for gb2312 or GB2312; other casings are
        /// missed. When one is found, the file is read again as GB2312. Always returns true and
        /// never sets error.
        /// </summary>
        private static bool convertHTML2Txt(string sourceFileName, string destFileName, ref string error)
        {
            bool result = true;
            string html = File.ReadAllText(sourceFileName);
            if (html.Contains("gb2312") || html.Contains("GB2312"))
            {
                File.WriteAllText(destFileName, File.ReadAllText(sourceFileName, System.Text.Encoding.GetEncoding("gb2312")));
            }
            else
            {
                File.WriteAllText(destFileName, File.ReadAllText(sourceFileName));
            }
            return result;
        }

        /// <summary>
        /// Requires at least two worksheets but reads only the first, taking its first two rows as
        /// label and value and writing one label:value line per column. A first row of Name and Age
        /// over a second row of Li and 30 gives the lines Name:Li and Age:30, each ending in a bare
        /// newline.
        /// </summary>
        private static bool ConvertXls2Txt(string sourceFileName, string destFileName, ref string error)
        {
            bool result = true;
            Workbook book = new Workbook();
            book.LoadData(sourceFileName);

            if (book.Worksheets.Count >= 2)
            {
                Worksheet sheet = book.Worksheets[0];
                // MaxDataColumn is the zero-based index of the last column that holds data, so one
                // is added to get the column count.
                DataTable table = sheet.Cells.ExportDataTable(0, 0, 2, sheet.Cells.MaxDataColumn + 1);
                string tableContent = string.Empty;


                for (int i = 0; i < sheet.Cells.MaxDataColumn + 1; i++)
                {
                    string line = string.Format("{0}:{1}\n", table.Rows[0][i].ToString(), table.Rows[1][i].ToString());
                    tableContent += line;
                }
                File.WriteAllText(destFileName, tableContent);
            }
            else
            {
                result = false;
                error = "工作表少于2个";
            }
            return result;
        }

        /// <summary>
        /// Always returns true; a failure in PDFParser can only surface as an exception.
        /// </summary>
        private static bool ConvertPdf2Txt(string sourceFileName, string destFileName, ref string error)
        {
            PDFParser p = new PDFParser();
            p.ExtractText(sourceFileName, destFileName);
            return true;
        }

        /// <summary>
        /// Reduces HTML to text with a fixed series of regex passes, where tabs mark table cells
        /// and carriage returns mark breaks; any exception returns the input unchanged.
        /// </summary>
        private static string HTML2TXT(string source)
        {
            try
            {
                // Line breaks become spaces so the later patterns can span text that was on
                // several lines, since '.' does not match a newline by default. Original tabs are
                // dropped so that later tabs come only from td tags.
                string s = source.Replace("\r", " ");
                s = s.Replace("\n", " ");
                s = s.Replace("\t", string.Empty);

                s = System.Text.RegularExpressions.Regex.Replace(s, @"( )+", " ");

                //  remove the header elements with the content
                s = System.Text.RegularExpressions.Regex.Replace(s, @"<( )*head([^>])*>", "<head>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, @"(<( )*(/)( )*head( )*>)", "</head>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // A greedy match, so everything from the first head tag to the last closing head
                // tag is removed.
                s = System.Text.RegularExpressions.Regex.Replace(s, "(<head>).*(</head>)", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                //  remove all script and stylesheet elements
                s = System.Text.RegularExpressions.Regex.Replace(s, "<( )*script([^>])*>", "<script>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, "(<( )*(/)( )*script( )*>)", "</script>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // A lazy match, so each script block is removed on its own and text between two
                // scripts survives; the style passes below work the same way.
                s = System.Text.RegularExpressions.Regex.Replace(s, "(<script>).*?(</script>)", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                s = System.Text.RegularExpressions.Regex.Replace(s, "<( )*style([^>])*>", "<style>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, "(<( )*(/)( )*style( )*>)", "</style>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, "(<style>).*?(</style>)", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                //  insert tabs in spaces of <td> tags
                s = System.Text.RegularExpressions.Regex.Replace(s, "<( )*td([^>])*>", "\t", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                //  insert line breaks in places of <BR> and <LI> tags
                s = System.Text.RegularExpressions.Regex.Replace(s, "<( )*br( )*>", "\r", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, "<( )*li( )*>", "\r", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                //  insert line paragraphs (double line breaks) in place
                //  if <P>, <DIV> and <TR> tags
                s = System.Text.RegularExpressions.Regex.Replace(s, "<( )*div([^>])*>", "\r\r", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, "<( )*tr([^>])*>", "\r\r", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, "<( )*p([^>])*>", "\r\r", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                //  Remove remaining tags like <a>, links, images,
                //  comments etc - anything that's enclosed inside < >
                s = System.Text.RegularExpressions.Regex.Replace(s, @"<[^>]*>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                //  replace special characters:
                s = System.Text.RegularExpressions.Regex.Replace(s, @"&nbsp;", " ", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                s = System.Text.RegularExpressions.Regex.Replace(s, @"&bull;", " * ", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, @"&lsaquo;", "<", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, @"&rsaquo;", ">", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, @"&trade;", "(tm)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, @"&frasl;", "/", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, @"&lt;", "<", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, @"&gt;", ">", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, @"&copy;", "(c)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, @"&reg;", "(r)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // A catch-all for entities not handled above: an & plus 2 to 6 characters plus a
                // semicolon is dropped, so &amp; and numeric forms such as &#160; vanish here.
                s = System.Text.RegularExpressions.Regex.Replace(s, @"&(.{2,6});", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                s = s.Replace("\n", "\r");

                //  remove extra line breaks and tabs:
                //  replace over 2 breaks with 2 and over 4 tabs with 4. 
                //  Prepare first to remove any whitespaces in between
                //  the escaped characters and remove redundant tabs in between line breaks
                s = System.Text.RegularExpressions.Regex.Replace(s, "(\r)( )+(\r)", "\r\r", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, "(\t)( )+(\t)", "\t\t", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, "(\t)( )+(\r)", "\t\r", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, "(\r)( )+(\t)", "\r\t", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, "(\r)(\t)+(\r)", "\r\r", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                s = System.Text.RegularExpressions.Regex.Replace(s, "(\r)(\t)+", "\r\t", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                //  Remove multiple tabs following a line break with just one tab
                string BR = "\r" + "\r" + "\r";
                string TAB = "\t" + "\t" + "\t" + "\t" + "\t";
                // s.Length is read again on every pass as s shrinks, and each pass replaces runs
                // one character longer than the last. Six carriage returns become four on the
                // first pass (two runs of three, each cut to two) and two on the second (one run
                // of four).
                for (int i = 0; i < s.Length; i++)
                {
                    s = s.Replace(BR, "\r\r");
                    s = s.Replace(TAB, "\t\t\t\t");
                    BR = BR + "\r";
                    TAB = TAB + "\t";
                }

                return s;
            }
            catch
            {
                // Catches any failure in the passes above; a null body comes back as null.
                return source;
            }
        }
    }
}
