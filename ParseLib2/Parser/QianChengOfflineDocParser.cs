/*
 * Reads the QianCheng résumé saved as a document from the download page, whose markers use
 * lower-case tags and inline style colours. It fills the same entries as the web-page reader
 * except Path, Title and IconPath.
 */
using System;
using System.Collections.Generic;

namespace ParseLib2.Parser
{
    class QianChengOfflineDocParser : BaseResumeParser
    {
        public override bool Parse(string input, ref Dictionary<string, string> items)
        {
            items.Clear();
            // ID
            string strID = GetValue(input, "", "(ID:", ")");
            items.Add("ID", strID);
            // name
            string strName = GetValue(input, "", "line-height:30px;\"><b>", "<");
            items.Add("Name", strName);
            // email
            items.Add("E-Mail", GetValue(input, "", "mailto:", "\""));
            // Mobile
            string strMobile = GetValue(input, "", "电\u3000话：</td><td height=\"20\" colspan=\"3\">", "<");
            strMobile = strMobile.Replace("（手机）", "");
            items.Add("Mobile", strMobile);
            // Update
            items.Add("Update", GetValue(input, "", "更新时间：<span style=\"color:#256fb8;\">", "<"));
            // Apply
            items.Add("Apply", GetValue(input, "", "投递时间：<span style=\"color:#256fb8;\">", "<"));
            // Source
            int nSource = (int)ResumeSourceType.QianCheng;
            items.Add("Source", nSource.ToString());
            // Age
            string strBirthYear = GetValue(input, "", "岁（", "年");
            // This is the same birth-year arithmetic as the web-page reader, and it throws the
            // same FormatException when the year text is missing.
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
