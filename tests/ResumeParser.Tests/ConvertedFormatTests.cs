/*
 * xUnit tests that run sample files from the Data folder beside the test assembly through
 * ResumeProcesser and check the parsed fields. The samples are Excel exports, a MIME document
 * saved with a .doc name, one generic résumé in seven formats, and an .mht that
 * WebBrowserConsole.exe turns into HTML. One test calls File2TxtConverter.Convert2Txt directly to
 * check its error text. AssertQianChengDownload is shared with FormatTests, so the .mht and its
 * HTML part must give the same fields.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ParseLib2;
using Xunit;

namespace ResumeParser.Tests
{
    /// <summary>
    /// Formats that File2TxtConverter turns into text through the stand-ins in stubs/ first.
    /// </summary>
    public class ConvertedFormatTests
    {
        [Fact]
        public void ZhiLianExcelExportIsReadFromItsFirstSheet()
        {
            // The ZhiLian export gives no ID and Source 1. The expected age is computed from the
            // birth year at run time, so 1990 gives 36 in 2026.
            Dictionary<string, string> items = Resume.Process(Resume.Data("zhilian.xls"));
            Resume.AssertFields(items, "", "钱七", "qq@example.com", "13500004444", "1");
            Assert.Equal(new[] { "2026-12-03", (Resume.ThisYear - 1990).ToString(), "女", "会计" },
                new[] { items["Apply"], items["Age"], items["Sex"], items["Position"] });
        }

        [Fact]
        public void QianChengExcelExportIsReadFromItsFirstSheet()
        {
            Dictionary<string, string> items = Resume.Process(Resume.Data("qiancheng.xls"));
            Resume.AssertFields(items, "51001", "孙八", "sb@example.com", "13400005555", "2");
            Assert.Equal(new[] { "2026-12-04", (Resume.ThisYear - 1988).ToString(), "男", "出纳" },
                new[] { items["Apply"], items["Age"], items["Sex"], items["Position"] });
        }

        [Fact]
        public void ExcelFileWithOneSheetIsRefused()
        {
            string error = string.Empty;
            // With fewer than two sheets in the workbook, Convert2Txt returns false and reports
            // the fixed error text through the ref parameter.
            Assert.False(File2TxtConverter.Convert2Txt(Resume.Data("onesheet.xls"), Path.Combine(Resume.Folder, "out.txt"), ref error));
            Assert.Equal("工作表少于2个", error);
        }

        [Fact]
        public void QianChengDownloadSavedAsMimeDocIsRead()
        {
            Dictionary<string, string> items = Resume.Process(Resume.Data("qiancheng.doc"));
            Resume.AssertFields(items, "3001", "吴十", "wu10@example.com", "13300006666", "2");
            // Update comes out with dots while Apply keeps its dashes, as in the other QianCheng
            // cases.
            Assert.Equal(new[] { "2026.12.05", "2026-12-06", (Resume.ThisYear - 1998).ToString(), "男", "销售" },
                new[] { items["Update"], items["Apply"], items["Age"], items["Sex"], items["Position"] });
        }

        [Theory]
        [InlineData("resume.docx")]
        [InlineData("resume.doc")]
        [InlineData("resume.rtf")]
        [InlineData("resume.pdf")]
        [InlineData("resume.eml")]
        [InlineData("resume.msg")]
        [InlineData("scripts.eml")]
        public void GenericResumeIsReadThroughItsConverter(string file)
        {
            // Each format carries the same résumé with no site marker, so ID and Source stay
            // empty.
            Resume.AssertFields(Resume.Process(Resume.Data(file)), "", "赵六", "zl@example.com", "13600003333", "");
        }

        /// <summary>
        /// The fields of the QianCheng HTML download in qiancheng.mht, whether read from the .mht or as .htm.
        /// </summary>
        internal static void AssertQianChengDownload(Dictionary<string, string> items)
        {
            Resume.AssertFields(items, "3002", "郑十一", "z11@example.com", "13200007777", "2");
            // The age is taken from the birth year 1996, not a fixed number, so the expectation
            // holds in any year.
            Assert.Equal(new[] { "2026.12.07", "2026-12-08", (Resume.ThisYear - 1996).ToString(), "女", "文员" },
                new[] { items["Update"], items["Apply"], items["Age"], items["Sex"], items["Position"] });
        }

        [Fact]
        public void MhtIsTurnedIntoHtmlByWebBrowserConsoleOffTheStaThread()
        {
            // the test runner's thread is not STA; WebBrowserConsole.exe is started from the current folder
            Assert.NotEqual(ApartmentState.STA, Thread.CurrentThread.GetApartmentState());
            string folder = Directory.GetCurrentDirectory();
            // The program's start path resolves against the current directory, so it is moved to
            // the build output and restored in finally for the later tests.
            Directory.SetCurrentDirectory(System.AppDomain.CurrentDomain.BaseDirectory);
            try
            {
                AssertQianChengDownload(Resume.Process(Resume.Data("qiancheng.mht")));
            }
            finally
            {
                Directory.SetCurrentDirectory(folder);
            }
        }
    }
}
