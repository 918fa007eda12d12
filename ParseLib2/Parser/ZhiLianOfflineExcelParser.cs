/*
 * Reads a ZhiLian Excel export given as label:value lines. E-Mail and Mobile are read first
 * because they decide whether the candidate is identified by résumé name or by personal name.
 */
using System;
using System.Collections.Generic;

namespace ParseLib2.Parser
{
    class ZhiLianOfflineExcelParser : BaseResumeParser
    {
        // ID   name E-Mail  Mobile Update Apply Source Age Sex Position
        public override bool Parse(string input, ref Dictionary<string, string> items)
        {
            items.Clear();
            // ID
            items.Add("ID", "");
            // name
            items.Add("Name", "");
            // email
            items.Add("E-Mail", GetValue(input, "", "电子邮件:", "\n"));
            // Mobile
            items.Add("Mobile", GetValue(input, "", "移动电话:", "\n"));
            // With no e-mail and no mobile, ID takes the résumé-name value and Name stays empty.
            // Otherwise ID is empty and Name takes the name value. Both keys were added empty
            // above, so these assignments overwrite them.
            if (items["E-Mail"].Length == 0 && items["Mobile"].Length == 0)
            {
                items["ID"] = GetValue(input, "", "简历名称:", "\n");
                items["Name"] = "";
            }
            else
            {
                items["ID"] = "";
                items["Name"] = GetValue(input, "", "姓名:", "\n");
            }
            // Update
            items.Add("Update", "");
            // Apply
            items.Add("Apply", GetValue(input, "", "投递(收藏)时间:", "\n"));
            // Source
            int nSource = (int)ResumeSourceType.ZhiLian;
            items.Add("Source", nSource.ToString());
            // Age
            string strBirthYear = GetValue(input, "", "出生日期:", "/");
            int nAge = DateTime.Now.Year - Convert.ToInt32(strBirthYear);
            items.Add("Age", nAge.ToString());
            //Sex
            items.Add("Sex", GetValue(input, "", "性别:", "\n"));
            // position
            items.Add("Position", GetValue(input, "", "应聘职位:", "\n"));
            return true;
        }
    }
}
