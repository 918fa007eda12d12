/*
 * Fills lists the caller supplies with fixed entries: five mail addresses from InitExcludeMail and
 * eleven Chinese words from InitExcludeName.
 */
using System.Collections.Generic;

namespace ParseLib2
{
    class ExcludedInfo
    {
        /// <summary>
        /// Appends without clearing the list or checking for repeats, so a second call adds every
        /// entry again; a null list throws on the first Add.
        /// </summary>
        public static void InitExcludeMail(ref List<string> excludedMails)
        {
            excludedMails.Add("feedback@corp.chinahr.com");
            excludedMails.Add("feedback@corp.chinahr");
            excludedMails.Add("recruiter@mail.example");
            excludedMails.Add("b.zhongdeng@zhaopinmail.com");
            excludedMails.Add("b2.putong@zhaopinmail.com");
        }

        public static void InitExcludeName(ref List<string> excludedInfos)
        {
            excludedInfos.Add("全职");
            excludedInfos.Add("应聘");
            excludedInfos.Add("管理");
            excludedInfos.Add("公司");
            excludedInfos.Add("简历");
            excludedInfos.Add("宋体");
            excludedInfos.Add("招聘");
            excludedInfos.Add("原画师");
            excludedInfos.Add("游戏");
            excludedInfos.Add("武汉");
            excludedInfos.Add("南京");
        }

    }
}
