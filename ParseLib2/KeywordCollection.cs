/*
 * InitKeywords appends fifty fixed strings to the caller's list: Chinese résumé field labels such
 * as name, age, phone and education, plus a few markup and separator tokens.
 */
using System.Collections.Generic;

namespace ParseLib2
{
    class KeywordCollection
    {
        /// <summary>
        /// Entries go in the order written, and the list is neither cleared nor checked, so repeats
        /// stay. 个人主页 appears twice, and 年龄 sits beside 年龄： with a full-width colon, while 主动应聘职位:
        /// ends in an ASCII colon.
        /// </summary>
        public static void InitKeywords(ref List<string> keywords)
        {
            keywords.Add("姓名");
            keywords.Add("年龄");
            keywords.Add("年龄：");
            keywords.Add("出生");
            keywords.Add("户口");
            keywords.Add("性别");
            keywords.Add("籍贯");
            keywords.Add("民族");
            keywords.Add("电话");
            keywords.Add("邮箱");
            keywords.Add("QQ");
            keywords.Add("个人主页");
            keywords.Add("英语能力");
            keywords.Add("最高学历");
            keywords.Add("工作经验");
            keywords.Add("教育背景");
            keywords.Add("毕业学校");
            keywords.Add("毕业院校");
            keywords.Add("教育");
            keywords.Add("地址");
            keywords.Add("年薪");
            keywords.Add("专业");
            keywords.Add("学历");
            keywords.Add("身份证");
            keywords.Add("电脑水平");
            keywords.Add("应聘职位");
            keywords.Add("主动应聘职位:");
            keywords.Add("职业意向");
            keywords.Add("求职意向");
            keywords.Add("当前状态");
            keywords.Add("个人资料");
            keywords.Add("个人简历");
            keywords.Add("自我评价");
            keywords.Add("个人信息");
            keywords.Add("工作经历");
            keywords.Add("最后就职行业");
            keywords.Add("最近工作");
            keywords.Add("推荐时间");
            // Not every entry is a label: "* " with its trailing space, ___, </ and | are also
            // added.
            keywords.Add("* ");
            keywords.Add("个人主页");
            keywords.Add("工作年限");
            keywords.Add("简历编号");
            keywords.Add("最后更新");
            keywords.Add("最新登录");
            keywords.Add("邮政编码");
            keywords.Add("一、");
            keywords.Add("二、");
            keywords.Add("___");
            keywords.Add("</");
            keywords.Add("|");
        }

    }
}
