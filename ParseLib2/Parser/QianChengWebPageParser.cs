/*
 * Reads a QianCheng online résumé page. Each field comes from GetValue with fixed HTML markers,
 * age is worked out from the birth year, and the path is rebuilt from the page's hidSeqID value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ParseLib2.Parser
{
    class QianChengWebPageParser : BaseResumeParser
    {
        public override bool Parse(string input, ref Dictionary<string, string> items)
        {
            items.Clear();
            // ID
            string strID = GetValue(input, "", "id=\"hidUserID\" value=\"", "\"");
            items.Add("ID", strID);
            // name
            string strName = GetValue(input, "", "<title>", "<");
            // The page title serves as the name, and any title containing the fixed word is
            // replaced by a placeholder.
            if (strName.Contains("简历"))
            {
                strName = "前程简历";
            }
            items.Add("Name", strName);
            // email
            items.Add("E-Mail", GetValue(input, "", "mailto:", "\""));
            // Mobile
            string strMobile = GetValue(input, "电\u3000话：", "<td height=\"20\" colspan=\"3\">", "<");
            strMobile = strMobile.Replace("（手机）", "");
            items.Add("Mobile", strMobile);
            // Update
            items.Add("Update", GetValue(input, "", "<span id=\"lblResumeUpdateTime\" class=\"blue\">", "<"));
            // Apply
            items.Add("Apply", GetValue(input, "", "投递时间：<span class=\"blue\">", "<"));
            // Source
            int nSource = (int)ResumeSourceType.QianCheng;
            items.Add("Source", nSource.ToString());
            // Age
            string strBirthYear = GetValue(input, "", "岁（", "年");
            // In year N, a birth-year text of N-25 gives Age 25. Empty or non-numeric text makes
            // Convert.ToInt32 throw FormatException out of Parse.
            int nAge = DateTime.Now.Year - Convert.ToInt32(strBirthYear);
            items.Add("Age", nAge.ToString());
            //Sex
            items.Add("Sex", GetValue(input, "", "|&nbsp;", "|"));
            // position
            items.Add("Position", GetValue(input, "应聘职位", ">", "<"));
            // path
            string strSeqID = GetValue(input, "", "hidSeqID=", "&");
            string strPath = string.Format("http://ehire.51job.com/Candidate/ResumeViewFolder.aspx?hidSeqID={0}&hidFolder=EMP&hidFilter=0", strSeqID);
            items.Add("Path", strPath);
            // title
            string strTitle = GetValue(input, "", "<title>", "<");
            items.Add("Title", strTitle);
            // IconPath
            items.Add("IconPath", "http://51job.com/favicon.ico");
            return true;
        }
    }
}
