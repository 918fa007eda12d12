/*
 * Small helpers: two in-place removers for HTML link and comment blocks, and the per-user folder
 * where the parsing code writes its logs and scratch files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;


namespace ParseLib2
{
    public class Misc
    {
        /// <summary>
        /// Repeatedly cuts from the first case-sensitive "&lt;a href" through the end of the next
        /// "&lt;/a&gt;", link text included. For x&lt;a href=1&gt;y&lt;/a&gt;z, the cut spans index
        /// 1 to 15 and leaves xz.
        /// </summary>
        public static void RemoveHtmlRefTag(ref string html)
        {
            int startPosition = -1;
            do
            {
                startPosition = html.IndexOf("<a href");
                if (startPosition != -1)
                {
                    int hrefEnd = html.IndexOf("</a>", startPosition);
                    if (hrefEnd == -1)
                    {
                        // an unclosed link: its text stays
                        break;
                    }
                    html = html.Remove(startPosition, hrefEnd + 3 - startPosition + 1);
                }
            }
            while (startPosition != -1);
        }

        public static void RemoveHtmlCommentTag(ref string html)
        {
            int startPosition = -1;
            do
            {
                startPosition = html.IndexOf("<!--");
                if (startPosition != -1)
                {
                    int commentEnd = html.IndexOf("-->", startPosition);
                    if (commentEnd == -1)
                    {
                        // an unclosed comment: the text after it stays
                        break;
                    }
                    // The length reaches past the three characters of -->, so the whole comment
                    // goes.
                    html = html.Remove(startPosition, commentEnd + 3 - startPosition);
                }
            }
            while (startPosition != -1);
        }

        /// <summary>
        /// Only builds a path under the roaming application-data folder; it does not create the
        /// directory.
        /// </summary>
        public static string GetWriteableDir()
        {
            string AppDataDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string path = Path.Combine(AppDataDir, "ResumeWorker");
            return path;
        }
    }
}
