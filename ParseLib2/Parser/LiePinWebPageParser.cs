/*
 * Extracts candidate fields from a saved LiePin résumé page. For each field it passes GetValue a
 * section label (or an empty one), a start marker and an end marker. Update and Apply are written
 * empty, and Path is rebuilt from the encoded résumé ID found in the page script.
 */
using System.Collections.Generic;

namespace ParseLib2.Parser
{
    class LiePinWebPageParser : BaseResumeParser
    {
        public override bool Parse(string input, ref Dictionary<string, string> items)
        {
            items.Clear();
            // ID
            items.Add("ID", GetValue(input, "", "<p>简历编号：", "|"));
            // name
            string strName = GetValue(input, "", "field-name\"><span class=\"init-data\">", "<");
            // A name shown as six asterisks is replaced by a fixed placeholder.
            if ("******" == strName)
            {
                strName = "猎聘通简历";
            }
            items.Add("Name", strName);
            // email
            items.Add("E-Mail", GetValue(input, "field-email", "<span class=\"init-data\">", "<"));
            // Mobile
            items.Add("Mobile", GetValue(input, "field-mobile", "<span class=\"init-data\">", "<"));
            // Update
            items.Add("Update", "");
            // Apply
            items.Add("Apply", "");
            // Source
            int nSource = (int)ResumeSourceType.LiePin;
            // Source code 3 is shared with LiePinHeadHunterWebPageParser.
            items.Add("Source", nSource.ToString());
            // Age
            items.Add("Age", GetValue(input, "年龄", "<td>", "岁"));
            //Sex
            items.Add("Sex", GetValue(input, "性别", "<td>", "<"));
            // position
            items.Add("Position", GetValue(input, "主动应聘职位", "<td>", "<"));
            // path
            string strCode = GetValue(input, "", "res_id_encode: \"", "\"");
            string strPath = string.Format("http://lpt.liepin.com/resume/showresumedetail/?res_id_encode={0}", strCode );
            items.Add("Path", strPath);
            // Title
            string strTitle = GetValue(input, "", "<title>", "<");
            items.Add("Title", strTitle);
            // IconPath
            items.Add("IconPath", "liepin.ico");

            return true;
        }
    }
}
