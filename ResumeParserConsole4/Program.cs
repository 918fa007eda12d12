/*
 * Strips surrounding double quotes from the path in the first argument and runs
 * ResumeProcesser.Process on it. It then writes the 13 result fields, one per line, to a
 * time-stamped file under ParseResult in Misc.GetWriteableDir() and prints that file's path.
 * Failures print only the exception message to standard error and set exit code 1.
 */
using System;
using System.IO;
using ParseLib2;

namespace ResumeParserConsole4
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            try{
                string path = args[0];
                Logger.WriteLog(path);

                // A path given as "C:\cv\a b.doc" becomes C:\cv\a b.doc. An empty argument throws
                // IndexOutOfRangeException here, and a missing one throws on args[0]; the catch
                // turns both into exit code 1.
                if ('"' == path[0] && '"' == path[path.Length - 1])
                {
                    path = path.Remove(0, 1);
                    path = path.Remove(path.Length - 1, 1);
                }
                Logger.WriteLog(path);

                ResumeProcesser rp = new ResumeProcesser();
                System.Collections.Generic.Dictionary<string, string> dicResult = new System.Collections.Generic.Dictionary<string, string>();

                rp.Process(path, ref dicResult);

                #region write result
                DateTime moment = DateTime.Now;
                string strResultFileName = String.Format("ParseResult{0:D2}-{1:D2}-{2:D2}-{3:D2}-{4:D2}-{5:D2}.txt",
                    moment.Year, moment.Month, moment.Day, moment.Hour, moment.Minute, moment.Second);

                string strResultDir = Path.Combine(Misc.GetWriteableDir(), "ParseResult");
                // The folder is created on first use only; the StreamWriter below replaces any
                // file that already has the same name.
                if (!Directory.Exists(strResultDir))
                {
                    Directory.CreateDirectory(strResultDir);
                }

                string strResultPath = Path.Combine(strResultDir, strResultFileName);
                using (StreamWriter writer = new StreamWriter(strResultPath))
                {
                    // The tests compare these lines by position, so the order matters. Every key
                    // must be in the dictionary, or the indexer throws KeyNotFoundException before
                    // the path is printed.
                    writer.WriteLine(dicResult["ID"]);
                    writer.WriteLine(dicResult["Name"]);
                    writer.WriteLine(dicResult["E-Mail"]);
                    writer.WriteLine(dicResult["Mobile"]);
                    writer.WriteLine(dicResult["Update"]);
                    writer.WriteLine(dicResult["Apply"]);
                    writer.WriteLine(dicResult["Source"]);
                    writer.WriteLine(dicResult["Age"]);
                    writer.WriteLine(dicResult["Sex"]);
                    writer.WriteLine(dicResult["Position"]);
                    writer.WriteLine(dicResult["Path"]);
                    writer.WriteLine(dicResult["Title"]);
                    writer.WriteLine(dicResult["IconPath"]);
                }
                #endregion

                Console.WriteLine(strResultPath);
            }
            catch(Exception exception)
            {
                Console.Error.WriteLine(exception.Message);
                Environment.ExitCode = 1;
            }
        }
    }
}
