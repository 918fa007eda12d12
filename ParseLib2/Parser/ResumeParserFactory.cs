/*
 * Works out which format a pasted résumé is in by testing the raw text for fixed marker strings,
 * then returns a parser object for that format. GetResumeParser runs the private Is… detectors in
 * a fixed order, and the first detector that matches chooses the reader. That order therefore
 * decides the result whenever a text carries markers of several formats. NeedConvert reuses some
 * of the same detectors. The class holds no state, so one instance can serve any number of calls.
 */
using System;
using System.Linq;

namespace ParseLib2.Parser
{
    public class ResumeParserFactory
    {
        /// <summary>
        /// Returns false as soon as one of the listed detectors matches, and true otherwise. Inputs
        /// that only the head-hunter, Excel or QianCheng offline detectors recognise still yield
        /// true. A null input throws from the first Contains call.
        /// </summary>
        public bool NeedConvert( string input )
        {
            bool bRet = true;
            // formats whose text is read as it is, without conversion
            if (IsChinaHR(input) 
                || IsLiePinWebResume( input )
                || IsZhiLianOnlineWebPageResume(input)
                 || IsZhiLianOfflineWebPageResume(input)
                || IsZhiLianOfflineDocResume(input)
                || IsQianChengWebPageResume(input))
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// get the parser class
        /// </summary>
        /// <param name="input"> the whole resume storage string </param>
        /// <returns> the parser, or null if no parser matches the input</returns>
        public BaseResumeParser GetResumeParser( string input )
        {
            // Stays null when no detector matches, so callers must test the result before calling
            // Parse on it.
            BaseResumeParser resumeParser = null;

            // Runs first, so a text that holds the four key names is read as ChinaHR even if it
            // also carries another format's markers.
            if (IsChinaHR(input ))
            {
                resumeParser = new ChinaHRParser();
            }
            else if (IsLiePinWebResume( input ))
            {
                resumeParser = new LiePinWebPageParser();
            }
            else if (IsLiePinHeadHunterWebResume(input))
            {
                resumeParser = new LiePinHeadHunterWebPageParser();
            }
            else if ( IsZhiLianOnlineWebPageResume( input ) )
            {
                resumeParser = new ZhiLianWebPageParser();
            }
            else if (IsZhiLianOfflineWebPageResume(input))
            {
                resumeParser = new ZhiLianOfflineWebPageParser();
            }
            else if (IsZhiLianOfflineDocResume(input))
            {
                resumeParser = new ZhiLianOfflineDocParser();
            }
            else if (IsZhiLianOfflineExcelResume(input))
            {
                resumeParser = new ZhiLianOfflineExcelParser();
            }
            else if ( IsQianChengWebPageResume( input ) )
            {
                resumeParser = new QianChengWebPageParser();
            }
            else if (IsQianChengOfflineExcelResume(input))
            {
                resumeParser = new QianChengOfflineExcelParser();
            }
            else if (IsQianChengOfflineDocResume(input))
            {
                resumeParser = new QianChengOfflineDocParser();
            }
            else if (IsQianChengOfflineHtmlResume(input))
            {
                resumeParser = new QianChengOfflineHtmlParser();
            }
            
            return resumeParser;
        }

        /// <summary>
        /// All four key names must be present. Contains is an ordinal, case-sensitive substring
        /// test, so the names match anywhere in the text, not only as keys.
        /// </summary>
        private bool IsChinaHR( string input )
        {
            if ( input.Contains( "cnName" ) 
                && input.Contains( "cvId" )
                && input.Contains( "mobile")
                && input.Contains( "email"))
            {
                return true;
            }

            return false;
        }

        private bool IsLiePinWebResume( string input )
        {
            if (input.Contains("猎聘通")
                && input.Contains("最新登录"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses a different site label and login caption from IsLiePinWebResume. Because that test
        /// runs first, a text holding both pairs goes to LiePinWebPageParser.
        /// </summary>
        private bool IsLiePinHeadHunterWebResume(string input)
        {
            if (input.Contains("猎聘猎头网")
                && input.Contains("最后登录"))
            {
                return true;
            }

            return false;
        }

        private bool IsZhiLianOnlineWebPageResume(string input)
        {
            if (input.Contains("<title>智联简历</title>")
                && input.Contains("X-UA-Compatible"))
            {
                return true;
            }

            return false;
        }

        private bool IsZhiLianOfflineWebPageResume(string input)
        {
            if (input.Contains("<title>智联简历</title>")
                && !input.Contains("X-UA-Compatible"))
            {
                return true;
            }

            return false;
        }

        private bool IsZhiLianOfflineDocResume(string input)
        {
            // The site name must appear together with the Word XML namespace that Word writes into
            // documents it saves as HTML.
            if (input.Contains("智联招聘")
                && input.Contains("urn:schemas-microsoft-com:office:word"))
            {
                return true;
            }

            return false;
        }

        private bool IsZhiLianOfflineExcelResume(string input)
        {
            if (input.Contains("标签名称")
                && input.Contains("投递(收藏)时间")
                && input.Contains("应聘职位"))
            {
                return true;
            }

            return false;
        }

        private bool IsQianChengWebPageResume( string input )
        {
            if ( input.Contains( "http://js.51jobcdn.com" ) )
            {
                return true;
            }

            return false;
        }

        private bool IsQianChengOfflineExcelResume(string input)
        {
            if (input.Contains("匹配度")
                && input.Contains("求职状态")
                && input.Contains("应聘公司/部门"))
            {
                return true;
            }

            return false;
        }

        private bool IsQianChengOfflineDocResume(string input)
        {
            // The offline document and HTML tests share the download address and are told apart
            // only by whether the fixed table tag is present.
            if (input.Contains("http://ehire.51job.com/RMS/EvaluateDownload.aspx")
            && !input.Contains("<TABLE height=62 cellSpacing=0 cellPadding=0 width=650 align=center border=0>"))
            {
                return true;
            }

            return false;
        }

        private bool IsQianChengOfflineHtmlResume(string input)
        {
            if (input.Contains("http://ehire.51job.com/RMS/EvaluateDownload.aspx")
                && input.Contains("<TABLE height=62 cellSpacing=0 cellPadding=0 width=650 align=center border=0>"))
            {
                return true;
            }

            return false;
        }
    }
}
