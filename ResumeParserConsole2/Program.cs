/*
 * Command-line entry that parses the résumé file named by the first argument and writes the result
 * to a time-stamped text file under ParseResult in Misc.GetWriteableDir(). It then prints that
 * file's path. Any exception is caught, including a missing argument or a key absent from the
 * result. Its message goes to standard error and the exit code becomes 1.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ParseLib2;

namespace ResumeParserConsole2
{
	class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				string filestr = args[0];
				Logger.WriteLog(filestr);
				// A one-character argument of just a quote passes this test, is emptied by the
				// first Remove and makes the second Remove throw, which ends in exit code 1.
				if ('"' == filestr[0] && '"' == filestr[filestr.Length - 1])
				{
					filestr = filestr.Remove(0, 1);
					filestr = filestr.Remove(filestr.Length - 1, 1);
				}
				Logger.WriteLog(filestr);

				ResumeProcesser tmpResumeProcesser = new ResumeProcesser();
				Dictionary<string, string> resultinfo = new Dictionary<string, string>();
				tmpResumeProcesser.Process( filestr, ref resultinfo );
				
				DateTime today = DateTime.Now;
				// For 2026-12-03 14:05:09 this gives ParseResult2026-12-03-14-05-09.txt; D2 pads
				// to at least two digits, so the year keeps all four.
				string outFilename = String.Format("ParseResult{0:D2}-{1:D2}-{2:D2}-{3:D2}-{4:D2}-{5:D2}.txt",today.Year, today.Month, today.Day,   today.Hour , today.Minute, today.Second);
				string outdir = Path.Combine(Misc.GetWriteableDir() , "ParseResult");
				if (!Directory.Exists(outdir))
				{
					Directory.CreateDirectory(outdir);
				}
				string outfile = Path.Combine(outdir, outFilename);
				using (StreamWriter sw = new StreamWriter(outfile))
				{
					sw.WriteLine(resultinfo["ID"]);
					sw.WriteLine(resultinfo["Name"]);
					sw.WriteLine(resultinfo["E-Mail"]);
					sw.WriteLine(resultinfo["Mobile"]);
					sw.WriteLine(resultinfo["Update"]);
					sw.WriteLine(resultinfo["Apply"]);
					sw.WriteLine(resultinfo["Source"]);
					sw.WriteLine(resultinfo["Age"]);
					sw.WriteLine(resultinfo["Sex"]);
					sw.WriteLine(resultinfo["Position"]);
					sw.WriteLine(resultinfo["Path"]);
					sw.WriteLine(resultinfo["Title"]);
					sw.WriteLine(resultinfo["IconPath"]);
				}
                Console.WriteLine(outfile);
			}
			catch (Exception exception)
			{
				Console.Error.WriteLine(exception.Message);
				Environment.ExitCode = 1;
			}
		}
	}
}
