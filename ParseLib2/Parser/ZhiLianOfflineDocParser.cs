/*
 * Reads a ZhiLian résumé saved from Word as HTML. It finds fields by Word's inline style
 * fragments, such as the shaded ID cell and the theme-font spans.
 */
using System;
using System.Collections.Generic;

namespace ParseLib2.Parser
{
    class ZhiLianOfflineDocParser : BaseResumeParser
    {
        public override bool Parse(string input, ref Dictionary<string, string> items)
        {
            items.Clear();
            // ID
            string strID = GetValue(input, "", "background:#D9D9D9;mso-shading:white;mso-pattern:gray-15 auto'>", "<");
            items.Add("ID", strID);
            // name
            items.Add("Name", GetValue(input, "智联招聘", "\"微软雅黑\",\"sans-serif\"'>", "<"));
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
            int nAge = DateTime.Now.Year - Convert.ToInt32(strBirthYear);
            items.Add("Age", nAge.ToString());
            //Sex
            items.Add("Sex", GetValue(input, "当前状态", "hansi-theme-font:minor-latin'>", "&"));
            // position
            items.Add("Position", GetValue(input, "应聘职位", "hansi-theme-font:minor-latin'>", "<"));
            return true;
        }
    }
}
