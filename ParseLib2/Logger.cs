/*
 * Appends timestamped lines to a single log file for the life of the process. The file is created
 * on the first WriteLog call, under the ParseResult folder of Misc.GetWriteableDir, and is named
 * by that moment's timestamp. A static lock serializes writers, and each call opens, appends to
 * and closes the file.
 */
using System;
using System.IO;

namespace ParseLib2
{
    public class Logger
    {
        private static object thisLock = new Object();
        private static string m_name = string.Empty;
        private static string m_path = string.Empty;
        public static void Init(string path)
        {
            m_path = path;
        }

        public static void WriteLog(string log)
        {
            lock (thisLock)
            {
                // An empty m_name marks the first call; the folder is created, with any missing
                // parent folders, before the file is named.
                if (m_name.Length == 0)
                {
                    m_name = string.Format("{0}.log", GetCurrentTimeStamp());
                    string folder = Path.Combine(Misc.GetWriteableDir(), "ParseResult");
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    m_name = Path.Combine(folder, m_name);
                    //首次初始化，写入日志
                    using (StreamWriter w = new StreamWriter(m_name, true))
                    {
                        w.WriteLine("{0}:Log Init", GetCurrentTimeStamp());
                    }
                }

                //写日志
                using (StreamWriter w = new StreamWriter(m_name, true))
                {
                    w.WriteLine("{0}:{1}", GetCurrentTimeStamp(), log);
                }
            }
        }

        /// <summary>
        /// Year, month, day, hour, minute and second are joined by hyphens, each padded to at least
        /// two digits, so month 3 reads 03. Two processes that start in the same second therefore
        /// share one file name.
        /// </summary>
        private static string GetCurrentTimeStamp()
        {
            DateTime now = DateTime.Now;
            return string.Format("{0:D2}-{1:D2}-{2:D2}-{3:D2}-{4:D2}-{5:D2}", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
        }
    }
}
