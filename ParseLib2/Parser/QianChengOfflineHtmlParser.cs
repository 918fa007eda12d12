/*
 * Reads the QianCheng HTML download, whose markup uses upper-case tags and unquoted attributes.
 * Its markers therefore differ from the document reader's in case and quoting, while the fields
 * and their order stay the same.
 */
using System;
using System.Collections.Generic;

namespace ParseLib2.Parser
{
    class QianChengOfflineHtmlParser : BaseResumeParser
    {
        public override bool Parse(string input, ref Dictionary<string, string> items)
        {
            items.Clear();
            // ID
            items.Add("ID", GetValue(input, "", "(ID:", ")"));
            // name
            items.Add("Name", GetValue(input, "", "LINE-HEIGHT: 30px\"><B>", "<"));
            // email
            items.Add("E-Mail", GetValue(input, "", "mailto:", "\""));
            // Mobile
            string strMobile = GetValue(input, "电\u3000话", "<TD height=20 colSpan=3>", "<");
            strMobile = strMobile.Replace("（手机）", "");
            items.Add("Mobile", strMobile);
            // Update
            items.Add("Update", GetValue(input, "", "更新时间：<SPAN style=\"COLOR: #256fb8\">", "<"));
            // Apply
            items.Add("Apply", GetValue(input, "", "投递时间：<SPAN style=\"COLOR: #256fb8\">", "<"));
            // Source
            int nSource = (int)ResumeSourceType.QianCheng;
            items.Add("Source", nSource.ToString());
            // Age
            string strBirthYear = GetValue(input, "", "岁（", "年");
            // Age is the current year minus the birth year. A missing year makes Convert.ToInt32
            // throw.
            int nAge = DateTime.Now.Year - Convert.ToInt32(strBirthYear);
            items.Add("Age", nAge.ToString());
            //Sex
            items.Add("Sex", GetValue(input, "", "|&nbsp;", "|"));
            // position
            items.Add("Position", GetValue(input, "应聘职位", ">", "<"));
            return true;
        }
    }
}
