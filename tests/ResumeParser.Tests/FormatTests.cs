/*
 * xUnit tests that write small résumé texts to files with a chosen name and encoding, then check
 * the fields ResumeProcesser extracts. The texts follow each job site's page or data layout:
 * ChinaHR data, LiePin and LiePin head-hunter pages, ZhiLian online, offline and Word-saved pages,
 * QianCheng pages and plain text. The content picks the parser, as the Word-saved page under a
 * .doc name shows. The last theory checks that choice directly through
 * ResumeParserFactory.GetResumeParser.
 */
using System.Collections.Generic;
using System.IO;
using ParseLib2.Parser;
using Xunit;

namespace ResumeParser.Tests
{
    /// <summary>
    /// Formats that a parser reads directly or after plain HTML and text conversion.
    /// </summary>
    public class FormatTests
    {
        [Fact]
        public void ChinaHRDataWithAnEmptyNameGetsThePlaceholder()
        {
            // The data is not strict JSON, since it ends with a comma before the brace. An empty
            // cnName gets the placeholder name, and the empty dates and gender leave the other
            // fields intact.
            Dictionary<string, string> items = Resume.Process("chinahr.txt", "{\"cvId\":\"CV2\",\"cnName\":\"\",\"mobile\":\"13800002222\",\"email\":\"e@example.com\",\"last_refreshed\":\"\",\"app_date\":\"\",\"birthday\":\"1991-01-01\",\"gender\":\"\",\"uid\":\"U\",\"apid\":\"A\",}");
            Resume.AssertFields(items, "CV2", "英才简历", "e@example.com", "13800002222", "4");
            Assert.Equal((Resume.ThisYear - 1991).ToString(), items["Age"]);
        }

        [Fact]
        public void ChinaHRDataWithoutABirthdayOrACommaAfterItsLastFieldIsRead()
        {
            Dictionary<string, string> items = Resume.Process("chinahr.txt", "{\"cvId\":\"CV3\",\"cnName\":\"\\u5f20\\u4e09\",\"mobile\":\"13800003333\",\"email\":\"e3@example.com\",\"uid\":\"U\",\"apid\":\"A\"}");
            Resume.AssertFields(items, "CV3", "张三", "e3@example.com", "13800003333", "4");
            Assert.Equal(new[] { "", "http://www.chinahr.com/modules/hmresume/index.php?c=preview&m=view_waterfall&ids=U|U|A", "中华英才网" },
                new[] { items["Age"], items["Path"], items["Title"] });
        }

        [Fact]
        public void LiePinPageWithAHiddenNameGetsThePlaceholder()
        {
            // A name masked with asterisks gets the placeholder. The ID stops at the bar, and Path
            // is built from the res_id_encode value abc.
            Dictionary<string, string> items = Resume.Process("liepin.html", "<title>猎聘通</title>最新登录<p>简历编号：LP01|</p>"
                + "<td data-selector=\"field-name\"><span class=\"init-data\">******</span><td data-selector=\"field-email\"><span class=\"init-data\">lp@example.com</span>"
                + "<td data-selector=\"field-mobile\"><span class=\"init-data\">13700001111</span>年龄<td>31岁</td>性别<td>男</td>主动应聘职位<td>产品经理</td>res_id_encode: \"abc\"");
            Resume.AssertFields(items, "LP01", "猎聘通简历", "lp@example.com", "13700001111", "3");
            Assert.Equal(new[] { "31", "男", "产品经理", "http://lpt.liepin.com/resume/showresumedetail/?res_id_encode=abc" },
                new[] { items["Age"], items["Sex"], items["Position"], items["Path"] });
        }

        [Fact]
        public void ZhiLianOnlinePageIsRead()
        {
            // Age is expected from the birth year 1997 in the summary, not from the 29 written
            // before it. The update date's dashes become dots.
            Dictionary<string, string> items = Resume.Process("zhilian.html", "<meta http-equiv=\"X-UA-Compatible\"><title>智联简历</title><span class=\"resume-left-tips-id\">ID:JM001</span>"
                + "<input id=\"tt_username\" value=\"周一\"><em><i class=\"mail\">zy@example.com</i></em><em><b>13600001111</b></em>"
                + "resumeUpdateTime.innerHTML = \"2026-12-01\";<div class=\"summary-top\"><span>男&nbsp;29岁(1997年</span></div>");
            Resume.AssertFields(items, "JM001", "周一", "zy@example.com", "13600001111", "1");
            Assert.Equal(new[] { "2026.12.01", (Resume.ThisYear - 1997).ToString(), "男" }, new[] { items["Update"], items["Age"], items["Sex"] });
        }

        [Fact]
        public void ZhiLianOfflinePageIsRead()
        {
            // Offline, the name comes from the title div and the mobile number from the text after
            // the mailto link's label.
            Dictionary<string, string> items = Resume.Process("zhilian.htm", "<title>智联简历</title><span class=\"resume-left-tips-id\">ID:JM002</span>"
                + "<div class=\"main-title-fl fc6699cc\">吴二</div><a href=\"mailto:we@example.com\">手机：13600002222<br>"
                + "<div class=\"summary-top\"><span>女&nbsp;26岁(2000年</span></div>");
            Resume.AssertFields(items, "JM002", "吴二", "we@example.com", "13600002222", "1");
            Assert.Equal(new[] { (Resume.ThisYear - 2000).ToString(), "女" }, new[] { items["Age"], items["Sex"] });
        }

        [Fact]
        public void ZhiLianWordSavedHtmlIsReadWhateverItsExtension()
        {
            // The file holds Word-saved HTML under a .doc name; the ID is taken from the shaded
            // table cell.
            Dictionary<string, string> items = Resume.Process("zhilian.doc", "<html xmlns:w=\"urn:schemas-microsoft-com:office:word\">"
                + "<td style='background:#D9D9D9;mso-shading:white;mso-pattern:gray-15 auto'>JM003</td>智联招聘<span style='font-family:\"微软雅黑\",\"sans-serif\"'>郑三</span>"
                + "<a href=\"mailto:zs3@example.com\">手机：13600003333<br>28岁(1998年 当前状态<span style='mso-hansi-theme-font:minor-latin'>男&nbsp;</span>");
            Resume.AssertFields(items, "JM003", "郑三", "zs3@example.com", "13600003333", "1");
            Assert.Equal(new[] { (Resume.ThisYear - 1998).ToString(), "男" }, new[] { items["Age"], items["Sex"] });
        }

        [Fact]
        public void QianChengOnlinePageIsRead()
        {
            // The ID comes from the hidUserID input and the mobile number from the cell marked as
            // a mobile. Update gets dots while Apply keeps dashes, and Age comes from the birth
            // year 1999.
            Dictionary<string, string> items = Resume.Process("qiancheng.html", "<script src=\"http://js.51jobcdn.com/a.js\"></script><title>王四</title><input id=\"hidUserID\" value=\"QC01\">"
                + "<a href=\"mailto:ws@example.com\">电　话：<td height=\"20\" colspan=\"3\">13600004444（手机）</td>"
                + "<span id=\"lblResumeUpdateTime\" class=\"blue\">2026-12-02</span>投递时间：<span class=\"blue\">2026-12-03</span>27岁（1999年|&nbsp;女|hidSeqID=77&");
            Resume.AssertFields(items, "QC01", "王四", "ws@example.com", "13600004444", "2");
            Assert.Equal(new[] { "2026.12.02", "2026-12-03", (Resume.ThisYear - 1999).ToString(), "女" },
                new[] { items["Update"], items["Apply"], items["Age"], items["Sex"] });
        }

        [Fact]
        public void LiePinHeadHunterPageInGb2312IsRead()
        {
            // The text is written in GB2312 with a matching meta charset. Age is the number given
            // as is, Title comes from the page title and IconPath from the link href.
            Dictionary<string, string> items = Resume.Process("headhunter.html", "<meta charset=\"gb2312\"><title>猎聘猎头网</title><link href=\"a.ico\">最后登录 简历编号：HH01 "
                + "<span data-name='冯五'>电子邮件：fw@example.com<br>联系电话：13600005555<br>年龄：35<br>性别：女<br>", "gb2312");
            Resume.AssertFields(items, "HH01", "冯五", "fw@example.com", "13600005555", "3");
            Assert.Equal(new[] { "35", "女", "猎聘猎头网", "a.ico" }, new[] { items["Age"], items["Sex"], items["Title"], items["IconPath"] });
        }

        [Fact]
        public void QianChengHtmlDownloadIsRead()
        {
            string mht = File.ReadAllText(Resume.Data("qiancheng.mht"));
            // Only the HTML part of the .mht, from its <HTML> tag on, is saved as .htm, so this
            // path and the .mht path must produce the same fields.
            ConvertedFormatTests.AssertQianChengDownload(Resume.Process("qiancheng.htm", mht.Substring(mht.IndexOf("<HTML>"))));
        }

        [Theory]
        [InlineData("邮箱：he18@example.com")]
        [InlineData("联系方式 he18@example.com 北京")]
        public void PlainTextResumeInGb2312IsRead(string mail)
        {
            // The e-mail is found both after its label and inside free text. The ID is the number
            // after the résumé-number label.
            Resume.AssertFields(Resume.Process("plain.txt", "个人简历\n姓名：何十八\n电话：13933334444\n" + mail + "\n简历编号：7654321\n", "gb2312"),
                "7654321", "何十八", "he18@example.com", "13933334444", "");
        }

        [Theory]
        [InlineData("\"cnName\",\"cvId\",\"mobile\",\"email\" 猎聘通 最新登录", "ChinaHRParser")]
        [InlineData("猎聘通 最新登录 猎聘猎头网 最后登录", "LiePinWebPageParser")]
        public void FirstDetectorInTheFactoryOrderWins(string text, string parser)
        {
            // Each text carries markers of two parsers, and the detector earlier in the factory
            // order wins. ChinaHR beats the LiePin page, and the LiePin page beats the head-hunter
            // page.
            Assert.Equal(parser, new ResumeParserFactory().GetResumeParser(text).GetType().Name);
        }
    }
}
