using System;
using System.Collections.Generic;
using System.Linq;

namespace ParseLib2.Parser
{
    class ChinaHRParser : BaseResumeParser
    {
        public override bool Parse(string input, ref Dictionary<string, string> items)
        {
            items.Clear();
            // ID
            items.Add("ID", GetValue(input, "cvId"));
            // name
            string strName = GetChineseValue(input, "cnName");
            // A name that contains the fixed notice phrase, or an empty name, is replaced by a
            // placeholder.
            if (strName.Contains("您必须购买") || strName.Length == 0)
            {
                strName = "英才简历";
            }
            items.Add("Name", strName);
            // email
            items.Add("E-Mail", GetValue(input, "email"));
            // Mobile
            items.Add("Mobile", GetValue(input, "mobile"));
            // Update
            items.Add("Update", GetValue(input, "last_refreshed"));
            // Apply
            items.Add("Apply", GetValue(input, "app_date"));
            // Source
            int nSource = (int)ResumeSourceType.ChinaHR;
            items.Add("Source", nSource.ToString());
            // Age
            string strBirthDay = GetValue(input, "birthday");
            int nYear = DateTime.Now.Year;
            // Age is the current year minus the part of birthday before the first '-'. In year N,
            // a birthday whose leading part is N-30 gives Age 30. An empty or non-numeric leading
            // part leaves Age empty.
            int nBirthYear;
            string strAge = "";
            if (int.TryParse( strBirthDay.Split( new char[] { '-' } )[0], out nBirthYear ))
            {
                strAge = (nYear - nBirthYear).ToString();
            }
            items.Add("Age", strAge);
            //Sex
            items.Add("Sex", GetChineseValue(input, "gender"));
            // position
            items.Add("Position", "");
            // path
            string strPath = string.Format("http://www.chinahr.com/modules/hmresume/index.php?c=preview&m=view_waterfall&ids={0}|{0}|{1}", GetValue(input, "uid"), GetValue( input, "apid") );
            items.Add("Path", strPath);
            // title
            string strTitle = "中华英才网";
            items.Add("Title", strTitle);
            // IconPath
            items.Add("IconPath", "http://www.chinahr.com/favicon.ico");
            return true;
        }

        private string GetChineseValue( string input, string key )
        {
            string strValue = string.Empty;
            FindValue(input, key, ref strValue);
            string strChinese = string.Empty;
            ConvertUnicode(strValue, ref strChinese);

            return strChinese;
        }

        private string GetValue( string input, string key )
        {
            string strValue = string.Empty;
            FindValue(input, key, ref strValue);
            return strValue;
        }

        private bool FindValue(string input, string key, ref string value)
        {
            bool bRet = true;

            // Uses the first occurrence of key and the next comma after it. For "cnName":"abc",
            // the key is at 1 and the start is 1+6+3=10. The comma is at 14, so the length is
            // 14-10-1=3, which gives abc. The last field ends at the closing brace instead, and a
            // missing key leaves the value empty.
            int nTag = input.IndexOf(key);
            if (-1 == nTag)
            {
                return false;
            }

            int nFinishedValueTag = input.IndexOf(",", nTag);
            if (-1 == nFinishedValueTag)
            {
                nFinishedValueTag = input.IndexOf("}", nTag);
            }
            int nStartTag = nTag + key.Length + 3;  // "cnName":"
                                                    // the other key ":., value
            int nValueLen = nFinishedValueTag - nStartTag - 1; // -"
            value = input.Substring(nStartTag, nValueLen);
            return bRet;
        }

        private void ConvertUnicode(string input, ref string value)
        {
            string str = input.Replace("\\", "");
            var sep = new char[] { 'u' };
            string[] words = str.Split(sep);
            try
            {
                for (int i = 1; i < words.Length; i++)
                {
                    if (words[i].Length > 0)
                    {
                        value += ((char)int.Parse(words[i], System.Globalization.NumberStyles.HexNumber));
                    }
                }
            }
            catch (FormatException)
            {
                value = string.Empty;
            }
        }
    }
}
