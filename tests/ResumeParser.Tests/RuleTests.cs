/*
 * xUnit tests for rules shared by every résumé. They cover mapping site markers to the Source
 * code, blanking by the word filter in ResumeFilter.txt, normalising Update and E-Mail, refusing
 * unsupported extensions, and stripping HTML comments and links. They also cover the fallback
 * result when a file cannot be read. Most cases reuse PlainResume, which has a name, phone and
 * e-mail but no site marker.
 */
using System.Collections.Generic;
using System.IO;
using ParseLib2;
using Xunit;

namespace ResumeParser.Tests
{
    /// <summary>
    /// The rules the jobs rest on: source detection, the filter, the clean-up of the fields and
    /// the errors the code checks.
    /// </summary>
    public class RuleTests
    {
        private const string PlainResume = "姓名：何十八\n电话：13933334444\n邮箱：he18@example.com\n";

        [Theory]
        [InlineData("最近工作：销售\n求职意向：销售经理\n教育经历：本科\n", "2")]
        [InlineData("来自51Job的简历\n", "2")]
        [InlineData("猎聘网(lietou.com)\n", "3")]
        [InlineData("智联招聘\n", "1")]
        [InlineData("<img alt=\"中华英才网\">\n", "4")]
        [InlineData("<img src=\"http://www.lagou.com/images/logo.png\">\n", "5")]
        public void SourceOfAPlainResumeComesFromItsMarkers(string marker, string source)
        {
            // The résumé is written in GB2312 as .txt, so only the appended marker decides Source,
            // from 1 to 5.
            Resume.AssertFields(Resume.Process("source.txt", PlainResume + marker, "gb2312"), "", "何十八", "he18@example.com", "13933334444", source);
        }

        [Theory]
        [InlineData("电话,邮箱", "何十八")]
        [InlineData("电话,工作经验", "")]
        public void FilterBlanksAResumeOfUnknownSourceThatLacksAWord(string words, string name)
        {
            // Every listed word must appear for the fields to survive. The résumé has the phone
            // and e-mail labels but not the work-experience one, so the second case blanks Name,
            // E-Mail and Mobile.
            Resume.SetFilter(words);
            try
            {
                Dictionary<string, string> items = Resume.Process("filter.txt", PlainResume, "gb2312");
                Assert.Equal(new[] { name, name.Length > 0 ? "he18@example.com" : "", name.Length > 0 ? "13933334444" : "" },
                    new[] { items["Name"], items["E-Mail"], items["Mobile"] });
            }
            finally
            {
                // Resetting to an empty filter keeps the later tests unfiltered, since all of them
                // read the same filter file.
                Resume.SetFilter("");
            }
        }

        [Fact]
        public void UpdateKeepsItsDigitsAndAnEMailWithoutAtIsBlanked()
        {
            // A date written with year, month and day characters keeps its digits and becomes
            // 2026.12.01. The e-mail none has no @ and is blanked.
            Dictionary<string, string> items = Resume.Process("update.txt", "{\"cvId\":\"CV3\",\"cnName\":\"\\u5f20\\u4e09\",\"mobile\":\"13800003333\",\"email\":\"none\",\"last_refreshed\":\"2026年12月01日\",\"app_date\":\"\",\"birthday\":\"1990-01-01\",\"gender\":\"\",\"uid\":\"U\",\"apid\":\"A\",}");
            Assert.Equal(new[] { "2026.12.01", "" }, new[] { items["Update"], items["E-Mail"] });
        }

        [Fact]
        public void UnsupportedExtensionIsRefused()
        {
            string error = string.Empty;
            // For the .xyz extension, Convert2Txt returns false and reports the fixed error text
            // through the ref parameter.
            Assert.False(File2TxtConverter.Convert2Txt(Resume.Write("resume.xyz", PlainResume), Path.Combine(Resume.Folder, "out.txt"), ref error));
            Assert.Equal("不支持的文件格式", error);
        }

        [Theory]
        [InlineData("<!--top-->姓名：王五<p>电话：13700002222</p><p>邮箱：ww@example.com</p></body></html><!--saved-->")]
        [InlineData("姓名：王五<p>电话：13700002222</p><p>邮箱：ww@example.com</p><!--unclosed</body></html>")]
        [InlineData("姓名：王五<p>主页：<a href=\"http://example.com/ww\">example.com/ww</p><p>电话：13700002222</p><p>邮箱：ww@example.com</p></body></html>")]
        public void HtmlCommentsAndLinksAreRemovedAndUnclosedOnesKeepTheTextAfterThem(string body)
        {
            // Each body places a comment or link differently. In every case the same four fields
            // must come out and Source stays empty.
            Resume.AssertFields(Resume.Process("comment.html", "<html><body>" + body), "", "王五", "ww@example.com", "13700002222", "");
        }

        [Theory]
        [InlineData("resume.xyz")]
        [InlineData("missing.html")]
        public void AResumeThatCannotBeReadGetsOnlyItsPathTitleAndIcon(string name)
        {
            // a converted ZhiLian résumé leaves its text in test.txt first
            Resume.Process("zhilian.txt", PlainResume + "智联招聘\n", "gb2312");
            // missing.html is never written, so that file does not exist when it is processed.
            string path = name == "missing.html" ? Path.Combine(Resume.Folder, name) : Resume.Write(name, PlainResume);
            Dictionary<string, string> items = Resume.Process(path);
            // Empty fields show that the text left by the earlier ZhiLian run is not reused.
            Resume.AssertFields(items, "", "", "", "", "");
            // Title is the file name and IconPath the extension without its dot plus .ico:
            // resume.xyz gives xyz.ico and missing.html gives html.ico.
            Assert.Equal(new[] { path, name, Path.GetExtension(name).Substring(1) + ".ico" }, new[] { items["Path"], items["Title"], items["IconPath"] });
        }
    }
}
