/*
 * Reads a QianCheng Excel export given as text in which each field is a label and an ASCII colon,
 * followed by its value up to a newline. Source is 2, as in the other QianCheng readers, and
 * Update is left empty.
 */
using System;
using System.Collections.Generic;

namespace ParseLib2.Parser
{
    class QianChengOfflineExcelParser : BaseResumeParser
    {
        // ID   name E-Mail  Mobile Update Apply Source Age Sex Position
        public override bool Parse(string input, ref Dictionary<string, string> items)
        {
            items.Clear();
            // ID
            items.Add("ID", GetValue(input, "", "简历编号:", "\n"));
            // name
            items.Add("Name", GetValue(input, "", "姓名:", "\n"));
            // email
            items.Add("E-Mail", GetValue(input, "", "电子邮件:", "\n"));
            // Mobile
            items.Add("Mobile", GetValue(input, "", "联系电话:", "\n"));
            // Update
            items.Add("Update", "");
            // Apply
            items.Add("Apply", GetValue(input, "", "应聘日期:", "\n"));
            // Source
            int nSource = (int)ResumeSourceType.QianCheng;
            items.Add("Source", nSource.ToString());
            // Age
            string strBirthYear = GetValue(input, "", "出生日期:", "-");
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
