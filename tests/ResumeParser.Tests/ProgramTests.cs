/*
 * End-to-end tests that start each built console program under mono with one résumé path and
 * compare all 13 lines of the result file it reports. Run reads the printed path and checks it
 * lies under the test folder's ResumeWorker/ParseResult. It then returns that file's lines.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace ResumeParser.Tests
{
    public class ProgramTests
    {
        // starts the built program under mono and reads the result file whose path it prints
        private static string[] Run(string exe, string argument)
        {
            // The child inherits the XDG_CONFIG_HOME that Resume's static constructor set. That
            // constructor has already run because each test calls Resume.Write first, so the
            // result lands under Resume.Folder.
            ProcessStartInfo start = new ProcessStartInfo("mono", string.Format("\"{0}\" {1}", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe), argument));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process program = Process.Start(start))
            {
                // Output is read to the end before WaitForExit, so a full pipe cannot block the
                // child. Trim drops the newline after the printed path.
                string output = program.StandardOutput.ReadToEnd().Trim();
                program.WaitForExit();
                Assert.StartsWith(Path.Combine(Resume.Folder, "ResumeWorker", "ParseResult", "ParseResult"), output);
                return File.ReadAllLines(output);
            }
        }

        [Fact]
        public void Console2WritesThe13LinesOfAPlainHtmlResumeGivenInQuotes()
        {
            string path = Resume.Write("plain.html", "<html><body><p>姓名：李四</p><p>电话：13900002222</p><p>邮箱：ls@example.com</p><p>简历编号：1234567</p></body></html>\n");
            // The outer single quotes are there so the path reaches the program still wrapped in
            // double quotes, which it must strip. Title is the file name and IconPath the
            // extension plus .ico.
            Assert.Equal(new[] { "1234567", "李四", "ls@example.com", "13900002222", "", "", "", "", "", "", path, "plain.html", "html.ico" },
                Run("ResumeParserConsole2.exe", "'\"" + path + "\"'"));
        }

        [Fact]
        public void Console4WritesThe13LinesOfAChinaHRResume()
        {
            string path = Resume.Write("chinahr.txt", "{\"cvId\":\"CV1001\",\"cnName\":\"\\u5f20\\u4e09\",\"mobile\":\"13800001111\",\"email\":\"zs@example.com\",\"last_refreshed\":\"2026-12-01\",\"app_date\":\"2026-12-02\",\"birthday\":\"1990-05-01\",\"gender\":\"\\u7537\",\"uid\":\"U1\",\"apid\":\"A1\",}");
            // Update shows the dashes turned into dots, Apply keeps them, Source is 4 and Position
            // is empty.
            Assert.Equal(new[] { "CV1001", "张三", "zs@example.com", "13800001111", "2026.12.01", "2026-12-02", "4", (Resume.ThisYear - 1990).ToString(), "男", "",
                "http://www.chinahr.com/modules/hmresume/index.php?c=preview&m=view_waterfall&ids=U1|U1|A1", "中华英才网", "http://www.chinahr.com/favicon.ico" },
                Run("ResumeParserConsole4.exe", path));
        }
    }
}
