/*
 * Pulls a few contact fields out of a plain-text resume and can also guess which recruiting site
 * produced a resume. Parse reads the file once and passes the same text to separate extractors for
 * the ID, name, e-mail and mobile number. It stores each result, possibly empty, under a fixed key
 * in the caller's dictionary. The ID, name and e-mail extractors can fall back on
 * ParseKeywordValues, which writes the text to input.txt in Misc.GetWriteableDir(), normalizes it
 * into Trimed.txt through TrimFile, reads it back and cuts it into keyword/value pairs.
 * GetResumeSourceType stands apart from that path and tests marker strings in a fixed priority
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;

namespace ParseLib2
{
    /// <summary>
    /// 中文简历解析
    /// </summary>
    public class ResumParser
    {
        /// <summary>
        /// 入口函数
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool Parse(string fileName, ref Dictionary<string, string> items)
        {
            bool isValid = true;
            string error = string.Empty;

            // File.ReadAllText picks the encoding from a byte-order mark if there is one,
            // otherwise UTF-8; every extractor below scans this same string.
            string input = File.ReadAllText(fileName);

            string id = string.Empty;
            ParseID(input, ref id, ref error);
            // Dictionary.Add throws ArgumentException if the key is already present, so the caller
            // must pass a dictionary without the ID, Name, E-Mail and Mobile keys.
            items.Add("ID",id);

            string name = string.Empty;
            ParseName(input, ref name, ref error);
            items.Add("Name", name);

            string mailAddress = string.Empty;
            ParseEMail(input, ref mailAddress, ref error);
            items.Add("E-Mail", mailAddress);

            string mobile = string.Empty;
            // Mobile extraction goes to ParseMobile.Parse, which is called with the same ref-based
            // contract as the local extractors.
            ParseMobile.Parse(input, ref mobile, ref error);
            items.Add("Mobile", mobile);

            return isValid;
        }

        /// <summary>
        /// Tries ID forms one after another and stops once id is non-empty; only the first match of
        /// each pattern is used, and id stays empty if nothing matches.
        /// </summary>
        private static bool ParseID(string input, ref string id, ref string error)
        {
            bool isValid = true;

            // First form: the ID label, a full-width or half-width colon, then exactly 23
            // uppercase letters or digits; both label spellings are then removed so only the code
            // remains.
            MatchCollection matches = Regex.Matches(input, @"ID[：|:][A-Z0-9]{23}");
            if (matches.Count > 0)
            {
                id = matches[0].ToString();
                id = id.Replace("ID：", "");
                id = id.Replace("ID:", "");
            }

            if (id.Length == 0)
            {
                // Second form takes only a half-width colon and 7 to 9 digits, e.g. 'ID:12345678'
                // yields '12345678'; the pattern is unanchored, so 'ID:1234567890' yields its
                // first nine digits, '123456789'.
                matches = Regex.Matches(input,@"ID:[0-9]{7,9}");
                if (matches.Count > 0)
                {
                    id = matches[0].ToString();
                    id = id.Replace("ID:", "");
                }
            }

            if (id.Length == 0)
            {
                // Third form uses the 简历编号 label with 6 to 8 digits, and both colon widths are
                // stripped afterwards.
                matches = Regex.Matches(input, @"简历编号[：|:][0-9]{6,8}");
                if (matches.Count > 0)
                {
                    id = matches[0].ToString();
                    id = id.Replace("简历编号：", "");
                    id = id.Replace("简历编号:", "");
                }
            }

            if (id.Length == 0)
            {
                Dictionary<string, string> items = new Dictionary<string, string>();
                // Last resort is the keyword/value split: only the digits of the 简历编号 value are
                // kept, so a value 'NO123-45' gives '12345'.
                ParseKeywordValues(input, ref items);
                if (items.ContainsKey("简历编号"))
                {
                    string vid = items["简历编号"];
                    foreach (char curChar in vid)
                    {
                        if (char.IsDigit(curChar))
                        {
                            id += curChar;
                        }
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Takes a name from a labelled 姓名 value if one exists. Otherwise it picks the
        /// earliest-placed candidate found by the heuristics, then cleans the result and caps it at
        /// 10 characters.
        /// </summary>
        private static bool ParseName(string input, ref string name, ref string error)
        {
            bool isValid = true;

            // input is passed by value, so removing comment tags here changes only this method's
            // copy.
            Misc.RemoveHtmlCommentTag(ref input);

            Dictionary<string, string> items = new Dictionary<string, string>();
            ParseKeywordValues(input, ref items);
            if (items.ContainsKey("姓名"))
            {
                // Recurses on the labelled value alone, so the rest of the resume cannot supply a
                // competing candidate; the cleanup after the branch then runs in both calls, and
                // repeating it changes nothing.
                ParseName(items["姓名"], ref name, ref error);
                isValid = true;
            }
            else
            {
                // The leading space means no candidate that starts with a non-space character can
                // be found at index 0, which lets minIndex use 0 to mean nothing chosen yet;
                // removing '|' joins characters split by table separators.
                input = " " + input;
                input = input.Replace("|", "");

                List<string> familyNames = new List<string>();
                FamilyName.Init(ref familyNames);

                List<string> validNames = new List<string>();

                #region 双位名字提取逻辑
                // Runs of exactly two, then exactly three, characters in U+2E80–U+9FFF between
                // word boundaries become raw candidates; a four-character run matches neither
                // pattern.
                string startWord = @"\b[\u2E80-\u9FFF]{";
                string endWord = "}\\b";
                MatchCollection names = Regex.Matches(input, startWord + "2" + endWord);
                foreach (Match aName in names)
                {
                    // AddPossibleNames keeps a candidate only if its first character is in the
                    // family-name list.
                    AddPossibleNames(aName.ToString(), familyNames, ref validNames);
                }
                #endregion

                #region 三位名字提取逻辑
                names = Regex.Matches(input, startWord + "3" + endWord);
                foreach (Match aName in names)
                {
                    AddPossibleNames(aName.ToString(), familyNames, ref validNames);
                }
                #endregion

                // NameParser.GetPossibleNames may add more candidates to the same list before
                // filtering.
                NameParser.GetPossibleNames(input, ref validNames);

                #region 保存可能的结果
                List<string> excludes = new List<string>();
                // A candidate is dropped if it contains any excluded string as a substring, not
                // only on an exact match.
                ExcludedInfo.InitExcludeName(ref excludes);

                // The surviving candidate whose first occurrence in input comes earliest wins, and
                // on a tie the earlier list entry is kept; e.g. candidates at offsets 40 and 12
                // give the one at 12.
                int minIndex = 0;
                foreach (string validName in validNames)
                {
                    if (validName.Trim().Length >= 2)
                    {
                        bool skipName = false;
                        foreach (string exclude in excludes)
                        {
                            if (validName.Contains(exclude))
                            {
                                skipName = true;
                                break;
                            }
                        }

                        if (!skipName)
                        {
                            int curStart = input.IndexOf(validName);
                            if (0 == minIndex)
                            {
                                minIndex = curStart;
                                name = validName;
                            }
                            else
                            {
                                if (curStart < minIndex)
                                {
                                    minIndex = curStart;
                                    name = validName;
                                }
                            }
                        }
                    }
                }
                #endregion
            }

            // This cleanup runs for both branches: full-width comma and colon, two HTML space
            // entities and digits are removed.
            name = name.Replace("，", "");
            name = name.Replace("：", "");

            name = name.Replace("&#x20;", "");
            name = name.Replace("&nbsp;", "");

            // Each digit becomes a space, so a digit inside a name leaves a gap, while leading and
            // trailing ones go in the Trim below; reassigning name is allowed because foreach
            // walks the original string instance.
            foreach (char cur in name)
            {
                if (char.IsDigit(cur))
                {
                    name = name.Replace(cur, ' ');
                }
            }

            name = name.Trim();

            if (name.Length > 10)
            {
                name = name.Substring(0, 10);
            }

            return isValid;
        }

        /// <summary>
        /// 提取email地址
        /// </summary>
        /// <param name="input"></param>
        /// <param name="mailAddress"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static bool ParseEMail(string input, ref string mailAddress, ref string error)
        {
            bool isValid = true;
            error = string.Empty;

            // Candidates are gathered in priority order: the labelled 邮箱 value first, then regex
            // hits in text order. The first one that is non-empty after cleanup and not on the
            // exclusion list is returned.
            List<string> addresses = new List<string>();

            Dictionary<string, string> items = new Dictionary<string, string>();
            ParseKeywordValues(input, ref items);
            if (items.ContainsKey("邮箱"))
            {
                string addr = string.Empty;
                // Recursive call on the labelled value alone; if nothing is found there, addr
                // stays empty and the length check below skips it.
                ParseEMail(items["邮箱"], ref addr, ref error);
                addresses.Add(addr);
            }


            List<string> excludes = new List<string>();
            ExcludedInfo.InitExcludeMail(ref excludes);

            // @blabla.com
            MatchCollection matches = Regex.Matches(input, @"[a-zA-Z0-9._%+-]+@\w*.[a-zA-Z]*(?!.)\b");
            // Each match of the first pattern is appended in text order, duplicates included.
            foreach (Match aMail in matches)
            {
                string curAddr = aMail.ToString();
                addresses.Add(curAddr);
            }

            // @blabla.net.cn
            matches = Regex.Matches(input, @"[a-zA-Z0-9._%+-]+@\w*\.\w*\.?\w*\b");
            foreach (Match aMail in matches)
            {
                string curAddr = aMail.ToString();
                addresses.Add(curAddr);
            }

            foreach (string aMail in addresses)
            {
                string curAddr = aMail;

                // Quotes, '<', ']' and apostrophes picked up from nearby markup are removed before
                // the exclusion test, which compares whole strings exactly.
                curAddr = curAddr.Replace("\"","");
                curAddr = curAddr.Replace("<", "");
                curAddr = curAddr.Replace("]", "");
                curAddr = curAddr.Replace("'", "");

                if (!excludes.Contains(curAddr) && curAddr.Length != 0)
                {
                    mailAddress = curAddr;
                    break;
                }
            }

            // Caps the result at 40 characters; mailAddress must be non-null on entry, because
            // Length is read even when no candidate was accepted.
            if (mailAddress.Length > 40)
            {
                mailAddress = mailAddress.Substring(0,40);
            }

            return isValid;
        }

        /// <summary>
        /// 解析简历的工具方法.
        /// </summary>
        public static void ParseKeywordValues(string input,ref Dictionary<string,string> items)
        {
            // The text goes through two fixed-name files in the same directory, so each call
            // overwrites input.txt and Trimed.txt.
            string tempFileName = Path.Combine(Misc.GetWriteableDir(), "input.txt");
            File.WriteAllText(tempFileName, input);

            string trimedFileName = Path.Combine(Misc.GetWriteableDir(), "Trimed.txt");
            // TrimFile merges label spellings and keeps at most the first 61 non-blank lines, so
            // values further down are never seen.
            TrimFile(tempFileName, trimedFileName);

            string tempContent = string.Empty;
            // TrimFile writes Trimed.txt with Encoding.Default, so reading it back with the same
            // encoding keeps the text intact.
            using (StreamReader reader = new StreamReader(trimedFileName, Encoding.Default))
            {
                tempContent = reader.ReadToEnd();
            }
            
            List<string> keywords = new List<string>();
            KeywordCollection.InitKeywords(ref keywords);

            foreach (string curKeyword in keywords)
            {
                if (tempContent.Contains(curKeyword))
                {
                    // Only the first occurrence of each keyword is considered.
                    int startIndex = tempContent.IndexOf(curKeyword);

                    int endIndex = -1;
                    // The value ends where the nearest later occurrence of any other keyword
                    // begins. With keywords 姓名 and 性别, '姓名:Tom 性别:男' gives ':Tom ', which becomes
                    // 'Tom' after spaces and colons are removed.
                    foreach (string nextKeyword in keywords)
                    {
                        if (nextKeyword != curKeyword)
                        {
                            // The search starts after the current keyword, so a shorter keyword
                            // inside the current one is not taken as the next label.
                            int nextStartIndex = tempContent.IndexOf(nextKeyword, startIndex + curKeyword.Length);

                            if(-1 != nextStartIndex)
                            {
                                if (-1 == endIndex)
                                {
                                    endIndex = nextStartIndex;
                                }
                                else if (nextStartIndex < endIndex)
                                {
                                    endIndex = nextStartIndex;
                                }
                            }
                        }
                    }

                    string keywordValue = string.Empty;
                    // If no other keyword follows, the value stays empty and, because of the
                    // length check below, nothing is stored for that keyword.
                    if (endIndex != -1)
                    {
                        int valueStartIndex = startIndex + curKeyword.Length;
                        keywordValue = tempContent.Substring(valueStartIndex, endIndex - valueStartIndex);

                        keywordValue = keywordValue.Replace(" ", "");
                        keywordValue = keywordValue.Replace(":", "");
                        // TrimString(string) also drops non-breaking spaces and '?' characters.
                        keywordValue = TrimString(keywordValue);
                    }

                    // Entries already in the caller's dictionary are not overwritten, and empty
                    // values are never stored.
                    if (!items.ContainsKey(curKeyword) && keywordValue.Length > 0) 
                    {
                        items.Add(curKeyword, keywordValue);
                    }
                }
            }

        }

        /// <summary>
        /// Strips spaces, colons, commas and bracket or markup characters from a candidate. '匹' is
        /// removed everywhere, but only when the candidate ends with it. The candidate is kept only
        /// if its first character appears in familyNames.
        /// </summary>
        private static void AddPossibleNames(string possibleName, List<string> familyNames, ref List<string> possibleNames)
        {
            possibleName = possibleName.Trim();
            possibleName = possibleName.Replace("：", "");
            possibleName = possibleName.Replace(" ", "");
            if (possibleName.EndsWith("匹"))
            {
                possibleName = possibleName.Replace("匹", "");
            }
            possibleName = possibleName.Replace("，","");
            possibleName = possibleName.Replace("】", "");
            possibleName = possibleName.Replace(">", "");
            possibleName = possibleName.Replace("<", "");

            if (possibleName.Length > 0)
            {
                if (familyNames.Contains(possibleName[0].ToString()))
                {
                    possibleNames.Add(possibleName);
                }
            }
        }

        /// <summary>
        /// 判断简历的格式,处理出几种已知的格式
        /// </summary>
        public static ResumeSourceType GetResumeSourceType(string originalFileContent,string input)
        {
            // Sources are tested in a fixed order and the first hit returns; each test sits in its
            // own try so an exception skips only that source. Unhandled is returned when nothing
            // matches, and ZhouBoTong is never returned here.
            ResumeSourceType resumeType = ResumeSourceType.Unhandled;

            #region 中华英才
            try
            {
                if (input.Contains("alt=\"中华英才网\""))
                {
                    resumeType = ResumeSourceType.ChinaHR;
                    return resumeType;
                }
            }
            catch (Exception)
            {
            }
            #endregion

            #region 前程无忧
            try
            {
                int lastWorkStart = input.IndexOf("最近工作");
                int selfComment = input.IndexOf("自我评价");
                int expect = input.IndexOf("求职意向");
                // The education heading is searched from the intent heading onward; Math.Max keeps
                // the start index at 0 when that heading is missing and IndexOf gave -1.
                int educateExperience = input.IndexOf("教育经历", Math.Max(expect, 0));

                // Needs the headings in the order recent work, intent, education, with recent work
                // not at index 0. A self-evaluation heading, if present, must lie between the
                // first two. Otherwise the throw jumps to the catch, which also skips this
                // source's marker test below.
                if (lastWorkStart > 0 && expect > lastWorkStart && educateExperience > expect)
                {
                    if (-1 != selfComment)
                    {
                        if (selfComment < lastWorkStart || selfComment > expect)
                        {
                            throw new Exception();
                        }
                    }

                    resumeType = ResumeSourceType.QianCheng;
                    return resumeType;
                }

                // Fallback markers include an embedded-image 'cid:' reference and are also looked
                // for in the raw file content.
                if (input.Contains("51Job") || input.Contains("src=\"cid:") || originalFileContent.Contains("51Job"))
                {
                    resumeType = ResumeSourceType.QianCheng;
                    return resumeType;
                }
            }
            catch (Exception)
            {
            }
            #endregion

            #region 猎聘网
            try
            {
                // Matches a page title, an image host or a footer phrase tied to this source.
                if (input.Contains("猎聘通|最大的中文高端招聘社区") ||
                    input.Contains("image0.lietou-static.com") ||
                    input.Contains("<title>尊敬的猎聘网用户</title>")||
                    input.Contains("猎聘网(lietou.com"))
                {
                    resumeType = ResumeSourceType.LiePin;
                    return resumeType;
                }
            }
            catch (Exception)
            {
            }
            #endregion

            #region 智联
            try
            {
                // Matches a title, a site name or a site address.
                if (input.Contains("<title>智联简历</title>") ||
                    input.Contains("智联招聘") ||
                    input.Contains("my.zhaopin.com"))
                {
                    resumeType = ResumeSourceType.ZhiLian;
                    return resumeType;
                }
            }
            catch (Exception)
            {
            }
            #endregion

            #region 拉钩
            try
            {
                // Matches a single image-path marker.
                if (input.Contains("www.lagou.com/images"))
                {
                    resumeType = ResumeSourceType.LaGou;
                    return resumeType;
                }
            }
            catch (Exception)
            {
            }
            #endregion

            return resumeType;
        }

        /// <summary>
        /// 优化简历信息的提取.
        /// 1. 将常见的关键字汇总.
        /// 2. 将经常出现的任意格式替换为规范的格式.
        /// </summary>
        /// <param name="inputFileName"></param>
        /// <param name="outputFileName"></param>
        public static void TrimFile(string inputFileName, string outputFileName)
        {
            // Normalized lines are collected in memory and written out together at the end.
            List<string> fileLines = new List<string>();

            using (StreamReader reader = new StreamReader(inputFileName))
            {
                while (!reader.EndOfStream)
                {
                    string curLine = reader.ReadLine();

                    // Closes spaces inside two-character labels, e.g. '姓  名' becomes '姓名', so the
                    // synonym replacements below can recognize them.
                    curLine = TrimString(curLine, "年", "龄");
                    curLine = TrimString(curLine, "姓", "名");
                    curLine = TrimString(curLine, "电", "话");
                    curLine = TrimString(curLine, "手", "机");
                    curLine = TrimString(curLine, "邮", "箱");
                    curLine = TrimString(curLine, "性", "别");
                    curLine = TrimString(curLine, "民", "族");
                    curLine = TrimString(curLine, "学", "历");
                    curLine = TrimString(curLine, "籍", "贯");
                    curLine = TrimString(curLine, "出", "生");
                    curLine = TrimString(curLine, "居", "住");
                    curLine = TrimString(curLine, "住", "地");


                    // Order matters for overlapping phrases: 'Email Address' must be replaced
                    // before 'Email', otherwise it would turn into '邮箱 Address'; 邮箱地址 comes last
                    // so that labels already turned into 邮箱 followed by 地址 also collapse.
                    curLine = curLine.Replace("电子邮箱", "邮箱");
                    curLine = curLine.Replace("电子邮件", "邮箱");
                    curLine = curLine.Replace("E-mail", "邮箱");
                    curLine = curLine.Replace("E-Mail", "邮箱");
                    curLine = curLine.Replace("E - mail", "邮箱");
                    curLine = curLine.Replace("电子信箱", "邮箱");
                    curLine = curLine.Replace("信箱", "邮箱");
                    curLine = curLine.Replace("联系邮箱", "邮箱");
                    curLine = curLine.Replace("Email Address", "邮箱");
                    curLine = curLine.Replace("Email", "邮箱");
                    curLine = curLine.Replace("邮箱地址", "邮箱");

                    curLine = curLine.Replace("联系电话", "电话");
                    // Mobile and landline labels are all mapped to 电话, so ParseKeywordValues sees
                    // one phone keyword.
                    curLine = curLine.Replace("手机", "电话");
                    curLine = curLine.Replace("电话号码", "电话");
                    curLine = curLine.Replace("Mobile", "电话");
                    curLine = curLine.Replace("移动电话", "电话");
                    curLine = curLine.Replace("家庭电话", "电话");

                    curLine = curLine.Replace("qq：", "QQ:");
                    curLine = curLine.Replace("Education", "教育");
                    curLine = curLine.Replace("自 我 评 价", "自我评价");

                    curLine = curLine.Replace("居 住 地", "地址");
                    curLine = curLine.Replace("居住地", "地址");
                    curLine = curLine.Replace("通信地址", "地址");

                    // Blank and whitespace-only lines are dropped and do not count toward the
                    // limit.
                    if (curLine.Trim().Length > 0)
                    {
                        fileLines.Add(curLine);
                    }

                    // The count is checked after adding, so reading stops once 61 non-blank lines
                    // are kept.
                    if (fileLines.Count > 60)
                    {
                        break;
                    }
                }
            }

            // The output file is overwritten, not appended to.
            using (StreamWriter writer = new StreamWriter(outputFileName, false, Encoding.Default))
            {
                foreach (string fileLine in fileLines)
                {
                    writer.WriteLine(fileLine);
                }
            }
        }

        /// <summary>
        /// 此方法处理两个关键字之间只有空格字符的问题.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private static string TrimString(string source,string start,string end)
        {
            // Only the first occurrence of each character is used, and the line is returned
            // unchanged if either is missing or they are out of order. Example: '姓 名:' gives
            // indexes 0 and 2; the gap holds only a space, so the result is '姓' + '名:' = '姓名:'.
            int startIndex = source.IndexOf(start);
            int endIndex = source.IndexOf(end);

            if (-1 == startIndex || -1 == endIndex || startIndex > endIndex)
            {
                return source;
            }

            bool isValid = true;
            // Only ordinary spaces and U+00A0 may sit between the two characters; when they are
            // adjacent the loop does not run, and the rebuilt string equals the source.
            for (int i = startIndex + 1; i < endIndex; ++i)
            {
                char curChar = source[i];
                if (curChar != ' ' && curChar != 0xa0)
                {
                    isValid = false;
                    break;
                }
            }

            if (isValid)
            {
                string header = source.Substring(0, startIndex + 1);
                string tail = source.Substring(endIndex, source.Length - endIndex);
                string result = header + tail;
                return result;
            }

            return source;
        }

        /// <summary>
        /// Removes ordinary and non-breaking spaces and '?' characters; the break under '?' leaves
        /// only the switch, so the characters after it are still kept.
        /// </summary>
        private static string TrimString(string source)
        {
            string trimResult = string.Empty;

            foreach (char curChar in source.ToCharArray())
            {
                switch (curChar)
                {
                    case ' ':
                        {
                            continue;
                        }
                    case '\u00A0':
                        {
                            continue;
                        }
                    case '?':
                        break;
                    default:
                        {
                            trimResult += curChar;
                        }
                        break;
                }
            }

            return trimResult;
        }
    }

    /// <summary>
    /// 简历的来源情况.
    /// </summary>
    public enum ResumeSourceType
    {
        /// <summary>
        /// 智联.
        /// </summary>
        ZhiLian = 1,
        /// <summary>
        /// 前程无忧
        /// </summary>
        QianCheng = 2,
        /// <summary>
        /// 猎聘
        /// </summary>
        LiePin = 3,
        /// <summary>
        /// 中华英才
        /// </summary>
        ChinaHR = 4,
        /// <summary>
        /// 拉勾
        /// </summary>
        LaGou = 5,
        /// <summary>
        /// 周伯通
        /// </summary>
        ZhouBoTong = 6,
        /// <summary>
        /// 不能处理的
        /// </summary>
        Unhandled = 7,
    }        
}
