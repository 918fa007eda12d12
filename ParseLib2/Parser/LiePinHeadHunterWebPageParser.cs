/*
 * Extracts candidate fields from a LiePin head-hunter résumé page, mostly from a label followed by
 * a full-width colon and ending at the next tag. Unlike the other web-page readers, it writes no
 * Position entry, and it takes the icon path from the page itself.
 */
using System.Collections.Generic;

namespace ParseLib2.Parser
{
    class LiePinHeadHunterWebPageParser : BaseResumeParser
    {
        public override bool Parse(string input, ref Dictionary<string, string> items)
        {
            items.Clear();
            // ID
            items.Add("ID", GetValue(input, "", "简历编号：", " "));
            // name
            string strName = GetValue(input, "", "data-name='", "'");
            items.Add("Name", strName);
            // email
            items.Add("E-Mail", GetValue(input, "", "电子邮件：", "<"));
            // Mobile
            items.Add("Mobile", GetValue(input, "", "联系电话：", "<"));
            // Update
            items.Add("Update", "");
            // Apply
            items.Add("Apply", "");
            // Source
            int nSource = (int)ResumeSourceType.LiePin;
            items.Add("Source", nSource.ToString());
            // Age
            items.Add("Age", GetValue(input, "", "年龄：", "<"));
            //Sex
            items.Add("Sex", GetValue(input, "", "性别：", "<"));
            // path
            string strCode = GetValue(input, "", "res_id: \"", "\"");
            string strPath = string.Format("http://h.liepin.com/resume/showresumedetail/?res_id_encode={0}", strCode);
            items.Add("Path", strPath);
            // Title
            string strTitle = GetValue(input, "", "<title>", "<");
            items.Add("Title", strTitle);
            // IconPath
            items.Add("IconPath", GetValue( input, "", "href=\"", "\"") );

            return true;
        }
    }
}
