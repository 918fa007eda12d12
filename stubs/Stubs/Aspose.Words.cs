/*
 * Stand-in for Aspose.Words (a paid library that is not used here), with only the members that
 * File2TxtConverter calls. It reads the text of a .docx through DocumentFormat.OpenXml, of an
 * .rtf through RtfPipe, and of a binary Word 97-2003 file (.doc, .wps), which no served package
 * reads, from the piece table of its WordDocument stream, opened with OpenMcdf.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using OpenMcdf;
using RtfPipe;

namespace Aspose.Words
{
    public enum SaveFormat
    {
        Text
    }

    public class Document
    {
        private string m_text;

        public Document(Stream stream)
        {
            byte[] bytes = ReadAll(stream);
            MemoryStream data = new MemoryStream(bytes);
            if (bytes.Length > 4 && bytes[0] == 'P' && bytes[1] == 'K')
            {
                m_text = ReadDocx(data);
            }
            else if (Encoding.ASCII.GetString(bytes, 0, Math.Min(5, bytes.Length)) == "{\\rtf")
            {
                m_text = ReadRtf(Encoding.ASCII.GetString(bytes));
            }
            else if (bytes.Length > 4 && bytes[0] == 0xD0 && bytes[1] == 0xCF && bytes[2] == 0x11 && bytes[3] == 0xE0)
            {
                m_text = ReadWord97(data);
            }
            else
            {
                throw new NotSupportedException("not a Word document");
            }
        }

        /// <summary>
        /// Writes the document's plain text, a paragraph a line.
        /// </summary>
        public void Save(string path, SaveFormat format)
        {
            File.WriteAllText(path, m_text);
        }

        private static string ReadDocx(Stream data)
        {
            StringBuilder text = new StringBuilder();
            using (WordprocessingDocument doc = WordprocessingDocument.Open(data, false))
            {
                foreach (Paragraph paragraph in doc.MainDocumentPart.Document.Body.Descendants<Paragraph>())
                {
                    text.AppendLine(paragraph.InnerText);
                }
            }
            return text.ToString();
        }

        private static string ReadRtf(string rtf)
        {
            // the date groups of {\info} hold no text, and RtfPipe throws on a zero date (\yr0\mo0\dy0)
            rtf = Regex.Replace(rtf, @"\{\\(creatim|revtim|printim|buptim)[^{}]*\}", "");
            string html = Rtf.ToHtml(rtf);
            html = Regex.Replace(html, @"<br\s*/?>|</p>|</div>|</tr>|</td>|</li>", "\n", RegexOptions.IgnoreCase);
            html = Regex.Replace(html, "<[^>]*>", "");
            return WebUtility.HtmlDecode(html);
        }

        private static string ReadWord97(Stream data)
        {
            using (RootStorage root = RootStorage.Open(data, StorageModeFlags.None))
            {
                byte[] word = ReadAll(root.OpenStream("WordDocument"));
                // FIB: bit 9 of the flags at 0x000A (fWhichTblStm) names the table stream,
                // fcClx at 0x01A2 is where the Clx stands in it
                string tableName = (BitConverter.ToUInt16(word, 0x000A) & 0x0200) != 0 ? "1Table" : "0Table";
                byte[] table = ReadAll(root.OpenStream(tableName));
                int pos = BitConverter.ToInt32(word, 0x01A2);

                // skip the Prc entries (clxt 1) before the Pcdt (clxt 2)
                while (table[pos] == 0x01)
                {
                    pos += 3 + BitConverter.ToInt16(table, pos + 1);
                }
                if (table[pos] != 0x02)
                {
                    throw new InvalidDataException("no piece table");
                }
                int count = (BitConverter.ToInt32(table, pos + 1) - 4) / 12;
                int cps = pos + 5;
                int pcds = cps + (count + 1) * 4;

                // each piece: its character positions, and where its text stands in WordDocument,
                // either compressed 8-bit cp1252 (bit 30 set, at fc / 2) or UTF-16LE
                StringBuilder text = new StringBuilder();
                for (int i = 0; i < count; i++)
                {
                    int chars = BitConverter.ToInt32(table, cps + (i + 1) * 4) - BitConverter.ToInt32(table, cps + i * 4);
                    uint fc = BitConverter.ToUInt32(table, pcds + i * 8 + 2);
                    if ((fc & 0x40000000) != 0)
                    {
                        text.Append(Encoding.GetEncoding(1252).GetString(word, (int)(fc & 0x3FFFFFFF) / 2, chars));
                    }
                    else
                    {
                        text.Append(Encoding.Unicode.GetString(word, (int)fc, chars * 2));
                    }
                }
                // paragraph, cell, line and page marks end a line
                return Regex.Replace(text.ToString(), "[\r\a\v\f]", "\n");
            }
        }

        private static byte[] ReadAll(Stream stream)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }
    }
}
