/*
 * Reads a ZhiLian online résumé page. It uses Source code 1, as every ZhiLian reader does, and
 * rebuilds the résumé path from the uniqueId query value.
 */
using System;
using System.Collections.Generic;

namespace ParseLib2.Parser
{
    class ZhiLianWebPageParser : BaseResumeParser
    {
        public override bool Parse(string input, ref Dictionary<string, string> items)
        {
            items.Clear();
            // ID
            string strID = GetValue(input, "", "<span class=\"resume-left-tips-id\">", "<");
            // Keeps what follows the first three characters of the ID span text. Text shorter than
            // three characters makes Substring throw ArgumentOutOfRangeException.
            strID = strID.Substring(3, strID.Length - 3);
            items.Add("ID", strID);
            // name
            items.Add("Name", GetValue( input, "", "id=\"tt_username\" value=\"", "\"" ));
            // email
            items.Add("E-Mail", GetValue(input, "", "<em><i class=\"mail\">", "<"));
            // Mobile
            items.Add("Mobile", GetValue(input, "", "<em><b>", "<"));
            // Update
            items.Add("Update", GetValue(input, "", "resumeUpdateTime.innerHTML = \"", "\""));
            // Apply
            items.Add("Apply", "");
            // Source
            int nSource = (int)ResumeSourceType.ZhiLian;
            items.Add("Source", nSource.ToString());
            // Age
            string strBirthYear = GetValue(input, "", "岁(", "年" );
            int nAge = DateTime.Now.Year - Convert.ToInt32( strBirthYear );
            items.Add("Age", nAge.ToString() );
            //Sex
            items.Add("Sex", GetValue(input, "summary-top", "<span>", "&"));
            // position
            items.Add("Position", GetValue(input, "应聘职位", ">", "<"));
            // path
            string strCode = GetValue(input, "", "uniqueId=", "&");
            // {0} appears twice, so the same uniqueId fills both the path segment and the resume
            // query value.
            string strPath = string.Format("http://rd.zhaopin.com/resumepreview/resume/viewone/1/{0}?resume={0}", strCode);
            items.Add("Path", strPath);
            // title
            string strTitle = GetValue(input, "", "<title>", "<");
            items.Add("Title", strTitle);
            // IconPath
            items.Add("IconPath", "http://rd.zhaopin.com/favicon.ico");
            return true;
        }
    }
}
