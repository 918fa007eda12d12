/*
 * Reads a ZhiLian résumé page saved offline. Name comes from the title div and Mobile from the
 * phone label. Update and Apply are left empty, and Path, Title and IconPath are not written.
 */
using System;
using System.Collections.Generic;

namespace ParseLib2.Parser
{
    class ZhiLianOfflineWebPageParser : BaseResumeParser
    {
        public override bool Parse(string input, ref Dictionary<string, string> items)
        {
            items.Clear();
            // ID
            string strID = GetValue(input, "", "<span class=\"resume-left-tips-id\">", "<");
            // Uses the same three-character trim as the online reader, and throws the same
            // exception on shorter text.
            strID = strID.Substring(3, strID.Length - 3);
            items.Add("ID", strID);
            // name
            items.Add("Name", GetValue(input, "", "<div class=\"main-title-fl fc6699cc\">", "<"));
            // email
            items.Add("E-Mail", GetValue(input, "", "<a href=\"mailto:", "\""));
            // Mobile
            items.Add("Mobile", GetValue(input, "", "手机：", "<"));
            // Update
            items.Add("Update", "");
            // Apply
            items.Add("Apply", "");
            // Source
            int nSource = (int)ResumeSourceType.ZhiLian;
            items.Add("Source", nSource.ToString());
            // Age
            string strBirthYear = GetValue(input, "", "岁(", "年");
            // Age is the current year minus the birth year, and a missing year throws.
            int nAge = DateTime.Now.Year - Convert.ToInt32(strBirthYear);
            items.Add("Age", nAge.ToString());
            //Sex
            items.Add("Sex", GetValue(input, "summary-top", "<span>", "&"));
            // position
            items.Add("Position", GetValue(input, "应聘职位", ">", "<"));
            return true;
        }
    }
}
