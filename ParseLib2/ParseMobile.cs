/*
 * Finds a mobile number in résumé text. It first tries the value that
 * ResumParser.ParseKeywordValues returns for the phone label, then falls back to searching the
 * whole text. It finally cleans the result and cuts it to at most 11 characters. The return value
 * is always true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;


namespace ParseLib2
{
    class ParseMobile
    {
        public static bool Parse(string input, ref string Mobile,ref string error)
        {
            bool IsParsed = true;
            // Links are cut out first, link text included, so digits inside anchors are not found
            // by the searches below.
            Misc.RemoveHtmlRefTag(ref input);                      
            Dictionary<string, string> items = new Dictionary<string,string>();
            ResumParser.ParseKeywordValues(input, ref items);
            if (items.ContainsKey("电话"))
            {
                Mobile = items["电话"];
            }
            string regexTel = @"[1]\d{10}";
            // A separated 3-4-4 form such as ddd-dddd-dddd; the match also takes the one
            // whitespace, '|' or full-width colon in front of it.
            string regexTel2 = @"[\s|：]\d{3}[-\s]\d{4}[-\s]\d{4}";
            // If the map has no phone entry, the caller's incoming Mobile is what gets tested. A
            // match anywhere in the value is enough, and the value is kept whole; only the cleanup
            // below trims it.
            if (Regex.IsMatch(Mobile,regexTel) || Regex.IsMatch(Mobile,regexTel2))
            {
                IsParsed = true;
            }
            else
            {
                Mobile = string.Empty;
                if (input.Contains("(手机)"))
                {
                    int mobilePosition = input.IndexOf("(手机)");
                    if (mobilePosition != -1)
                    {
                        // Takes the 11 characters just before the mobile marker.
                        Mobile = input.Substring(mobilePosition - 11, 11);
                    }
                }
            
                if (Mobile.Length == 0)
                {
                    MatchCollection mc = Regex.Matches(input, regexTel);
                    if (mc.Count > 0)
                    {
                        Mobile = mc[0].ToString();
                    }
                }
                if (Mobile.Length == 0)
                {
                    MatchCollection mc = Regex.Matches(input, regexTel2);
                    if (mc.Count > 0)
                    {
                        Mobile = mc[0].ToString();
                       // Separators are stripped so the 3-4-4 form collapses to digits; a leading
                       // full-width colon is removed further down.
                       Mobile = Mobile.Replace("-", "");
                       Mobile = Mobile.Replace(" ", "");
                    }
                }

               
            }
            Mobile = Mobile.Replace("：", "");
            Mobile = Mobile.Replace("<", "");
            

            Mobile = Mobile.Trim();
            if (Mobile.Length > 11) Mobile = Mobile.Substring(0, 11);
            if (Mobile.Length > 20) Mobile = Mobile.Substring(0, 20);

            return IsParsed;
        }
    }
}
