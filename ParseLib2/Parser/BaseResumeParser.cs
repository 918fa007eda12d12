/*
 * Base for résumé parsers: Parse returns true and points the caller's dictionary at m_items, and
 * GetValue pulls a trimmed value out of text framed by tags.
 */
using System;
using System.Collections.Generic;


namespace ParseLib2.Parser
{
    public class BaseResumeParser
    {
        protected Dictionary<string, string> m_items;

        public virtual bool Parse(string input, ref Dictionary<string, string> items)
        {
            items = m_items;
            return true;
        }

        /// <summary>
        /// Finds frontTag, where an empty one means the start of the text, then startTag at or
        /// after it, then endTag after that. The text in between is returned trimmed, or empty if
        /// any tag is missing. With frontTag Name, startTag &lt;b&gt; and endTag &lt;/b&gt;, "Name:
        /// &lt;b&gt; Li &lt;/b&gt;" gives Li.
        /// </summary>
        protected string GetValue(string input, string frontTag, string startTag, string endTag)
        {           
            int frontTagStart = 0;
            if (frontTag.Length > 0)
            {
                frontTagStart = input.IndexOf(frontTag);
            }
            if (-1 == frontTagStart)
            {
                return "";
            }
            int nameStart = input.IndexOf(startTag,frontTagStart);
            if (-1 == nameStart)
            {
                return "";
            }
            nameStart += startTag.Length;

            int nameEnd = input.IndexOf(endTag, nameStart);
            if (-1 == nameEnd)
            {
                return "";
            }
            return input.Substring(nameStart, nameEnd - nameStart).Trim();
        }
    }
}
