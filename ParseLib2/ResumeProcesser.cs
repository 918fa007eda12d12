/*
 * Runs one résumé file through conversion and parsing, then fills the result dictionary so the
 * expected keys are present. Process asks ResumeParserFactory whether the raw text needs
 * converting and, if so, writes converted text to a fixed scratch file. It then hands the text to
 * the factory's parser or, when there is none, to ResumParser.Parse. An exception in that stage is
 * appended to ParseError.txt. The finally block sets defaults, reduces Update to digits and dots,
 * detects the source, checks the e-mail, blanks contact fields by filter, and adds path, title and
 * icon name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Cells;
using PdfToText;
using System.Windows.Forms;
using ParseLib2.Parser;


namespace ParseLib2
{
    public class ResumeProcesser
    {
        public void Process(string fileName, ref Dictionary<string, string> items)
        {
            // Starts empty so the finally block can still use it when the work fails before it is
            // set. Reading the empty path then throws, so Source falls back to empty, and the
            // filter check sees no text.
            string newFileName = string.Empty;
            try
            {
                ResumeParserFactory resumeParserFactory = new ResumeParserFactory();

                string error = string.Empty;
                Logger.WriteLog("start convert file.");
                if (resumeParserFactory.NeedConvert(File.ReadAllText(fileName)))
                {
                    //转成txt
                    newFileName = Path.Combine(Misc.GetWriteableDir(), "test.txt");
                    // the text of an earlier résumé must not stand for this one
                    File.Delete(newFileName);
                    if (!File2TxtConverter.Convert2Txt(fileName, newFileName, ref error))
                    {
                        // A failed conversion becomes an exception, so its message ends up in
                        // ParseError.txt and parsing is skipped.
                        throw new Exception(error);
                    }
                }
                else
                {
                    newFileName = fileName;
                }
                Logger.WriteLog("file converted.");
                // The parser is chosen from the converted text when conversion ran, and from the
                // original text otherwise.
                BaseResumeParser parser = resumeParserFactory.GetResumeParser(File.ReadAllText(newFileName));
                if (parser == null)
                {
                    //使用默认方法                    
                    ResumParser.Parse(newFileName, ref items);
                }
                else
                {
                    // items is passed by ref, so the parser may replace the dictionary, and the
                    // checks below then run on the replacement.
                    parser.Parse(File.ReadAllText(newFileName), ref items);
                }

            }
            catch (Exception exception)
            {
                // The folder for ParseError.txt exists here because the Logger.WriteLog call above
                // creates its ParseResult subfolder, parent folders included.
                DateTime now = DateTime.Now;
                string timeStamp = string.Format("{0:D2}-{1:D2}-{2:D2}-{3:D2}-{4:D2}-{5:D2}", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
                // Event Log
                using (StreamWriter w = new StreamWriter(Path.Combine(Misc.GetWriteableDir(), "ParseError.txt"), true))
                {
                    w.WriteLine(string.Format("{0}:{1}", timeStamp, exception.Message));
                }
            }
            finally
            {
                //add boundary check
                if (!items.ContainsKey("ID"))
                {
                    items.Add("ID", "");
                }
                if (!items.ContainsKey("Name"))
                {
                    items.Add("Name", "");
                }
                if (!items.ContainsKey("Update"))
                {
                    items.Add("Update", "");
                }
                else if (items["Update"].Length > 0)
                {
                    // Each non-digit becomes a dot and one trailing dot is dropped: 12x5y gives
                    // 12.5, and 1--2 gives 1..2.
                    string n = string.Empty;
                    foreach (char c in items["Update"])
                    {
                        if (!char.IsDigit(c))
                        {
                            n = n + ".";
                        }
                        else
                        {
                            n += c;
                        }
                    }
                    if (n.EndsWith("."))
                    {
                        n = n.Remove(n.Length - 1, 1);
                    }
                    items["Update"] = n;
                }

                Logger.WriteLog("check part source.");
                //检查来源
                if (!items.ContainsKey("Source"))
                {
                    try
                    {
                        // Both the original and the converted text are examined. On Unhandled or
                        // any exception Source becomes an empty string; otherwise it holds the
                        // enum's number as text.
                        ResumeSourceType type = ResumParser.GetResumeSourceType(File.ReadAllText(fileName), File.ReadAllText(newFileName));
                        if (type == ResumeSourceType.Unhandled)
                        {
                            items.Add("Source", "");
                        }
                        else
                        {
                            items.Add("Source", ((int)type).ToString());
                        }
                    }
                    catch (Exception)
                    {
                        items.Add("Source", "");
                    }
                }
                Logger.WriteLog("check part E-Mail.");
                if (items.ContainsKey("E-Mail"))
                {
                    if (!items["E-Mail"].Contains("@"))
                    {
                        items["E-Mail"] = string.Empty;
                    }
                }
                else
                {
                    items.Add("E-Mail", "");
                }

                if (!items.ContainsKey("Mobile"))
                {
                    items.Add("Mobile", "");
                }

                // Source is present by now. With no known source, ResumeFilter.txt must exist in
                // the writeable folder, or its exception leaves Process from the finally block.
                // Every comma-separated piece of it must occur in the text, or Name, E-Mail and
                // Mobile are blanked. An empty piece, as from a trailing comma, matches any text.
                if (items["Source"].Length == 0)
                {
                    string[] filterText = File.ReadAllText(Path.Combine(Misc.GetWriteableDir(), "ResumeFilter.txt")).Split(',');
                    Logger.WriteLog(filterText.Length.ToString());
                    bool contain = true;
                    // This is the converted text when conversion ran and the original otherwise,
                    // or empty when no such file exists.
                    string fileContent = File.Exists(newFileName) ? File.ReadAllText(newFileName) : string.Empty;
                    foreach (var item in filterText)
                    {
                        Logger.WriteLog(string.Format("filter is {0}", item));
                        if (!fileContent.Contains(item))
                        {
                            contain = false;
                            break;
                        }
                    }
                    if (!contain)
                    {
                        items["Name"] = string.Empty;
                        items["E-Mail"] = string.Empty;
                        items["Mobile"] = string.Empty;
                    }
                }


                if (!items.ContainsKey("Apply"))
                {
                    items.Add("Apply", "");
                }
                if (!items.ContainsKey("Age"))
                {
                    items.Add("Age", "");
                }
                if (!items.ContainsKey("Sex"))
                {
                    items.Add("Sex", "");
                }
                if (!items.ContainsKey("Position"))
                {
                    items.Add("Position", "");
                }

                Logger.WriteLog("check part path.");
                //检查简历文件路径
                if (!items.ContainsKey("Path"))
                {
                    // Path and Title come from the original file, not from the converted scratch
                    // file.
                    items.Add("Path", fileName);
                }
                Logger.WriteLog("check part title.");
                //检查简历文件名称
                if (!items.ContainsKey("Title"))
                {
                    Logger.WriteLog(string.Format("get file name from {0}", fileName));
                    items.Add("Title", Path.GetFileName(fileName));
                }

                Logger.WriteLog("check part iconPath.");
                //检查简历文件类型
                if (!items.ContainsKey("IconPath"))
                {
                    // The extension without its dot, case kept, plus .ico: cv.DOC gives DOC.ico,
                    // and a name with no extension gives an empty value.
                    if (Path.GetExtension(fileName).Length > 0)
                        items.Add("IconPath", Path.GetExtension(fileName).Remove(0, 1) + ".ico");
                    else
                        items.Add("IconPath", "");
                }
                Logger.WriteLog("process end.");
            }
        }
    }
}
