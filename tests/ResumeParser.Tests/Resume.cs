using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ParseLib2;
using Xunit;

// the library writes fixed files (input.txt, Trimed.txt, test.txt) in one folder
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ResumeParser.Tests
{
    /// <summary>
    /// Runs résumés through ResumeProcesser.Process as the programs do. Misc.GetWriteableDir() is
    /// $XDG_CONFIG_HOME/ResumeWorker under Mono, so the tests point it at a folder of their own.
    /// </summary>
    static class Resume
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "ResumeParserTests" + Guid.NewGuid().ToString("N"));
        public static readonly int ThisYear = DateTime.Now.Year;

        static Resume()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            Directory.CreateDirectory(Misc.GetWriteableDir());
            SetFilter("");
        }

        public static void SetFilter(string words)
        {
            File.WriteAllText(Path.Combine(Misc.GetWriteableDir(), "ResumeFilter.txt"), words);
        }

        public static string Write(string name, string text, string encoding = "utf-8")
        {
            string path = Path.Combine(Folder, name);
            File.WriteAllText(path, text, encoding == "utf-8" ? new UTF8Encoding(false) : Encoding.GetEncoding(encoding));
            return path;
        }

        public static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }

        public static Dictionary<string, string> Process(string path)
        {
            Dictionary<string, string> items = new Dictionary<string, string>();
            new ResumeProcesser().Process(path, ref items);
            return items;
        }

        public static Dictionary<string, string> Process(string name, string text, string encoding = "utf-8")
        {
            return Process(Write(name, text, encoding));
        }

        /// <summary>
        /// Checks ID, Name, E-Mail, Mobile and Source, the fields every job gives.
        /// </summary>
        public static void AssertFields(Dictionary<string, string> items, string id, string name, string mail, string mobile, string source)
        {
            Assert.Equal(new[] { id, name, mail, mobile, source },
                new[] { items["ID"], items["Name"], items["E-Mail"], items["Mobile"], items["Source"] });
        }
    }
}
