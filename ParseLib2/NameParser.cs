/*
 * Collects candidate person names from résumé HTML by searching for six fixed markers, five of
 * them HTML tags and one a plain-text label. Each name is the text that follows its marker, up to
 * the next '<'. GetPossibleNames appends every non-empty hit in marker order, without trimming the
 * text or removing duplicates.
 */
using System;
using System.Collections.Generic;

namespace ParseLib2
{
    class NameParser
    {
        public static void GetPossibleNames(string input, ref List<string> names)
        {          
            string name = string.Empty;
            string keyString = "<div class=\"main-title-fl fc6699cc\">";
            // Each marker gets its own fresh empty string, because GetInfo reports success by the
            // length of that string rather than by whether it found anything.
            if (GetInfo(input, keyString, ref name))
            {
                
                names.Add(name);
            }

            string name2 = string.Empty;
            string keyString2 = "<span style=\"font-size:25px;height:30px;line-height:30px;\"><b>";
            if (GetInfo(input, keyString2, ref name2))
            {
                
                names.Add(name2);
            }

            string name3 = string.Empty;
            string keyString3 = "<td data-selector=\"field-name\"><span class=\"init-data\">";
            if (GetInfo(input, keyString3, ref name3))
            {
                
                names.Add(name3);
            }

            string name4 = string.Empty;
            string keyString4 = "<td valign=\"middle\" class=\"td_name\">";
            if (GetInfo(input, keyString4, ref name4))
            {
                
                names.Add(name4);
            }

            string name5 = string.Empty;
            string keyString5 = "智联求职者";
            if (GetInfo(input, keyString5, ref name5))
            {
                // The text after the plain-text label can carry a bracketed mailbox address, so
                // four fixed ones are cut out and whatever else remains is kept.
                name5 = name5.Replace("[b2.putong@zhaopinmail.com]", "");
                name5 = name5.Replace("[b.zhongdeng@zhaopinmail.com]", "");
                name5 = name5.Replace("[b3.zhongdeng@zhaopinmail.com]", "");
                name5 = name5.Replace("[b4.zhongdeng@zhaopinmail.com]", "");
                names.Add(name5);
            }
            string name6 = string.Empty;
            string keyString6 = "<div class=\"name\">";
            if (GetInfo(input, keyString6, ref name6))
            {

                names.Add(name6);
            }
        }

        /// <summary>
        /// Only the first occurrence of keyString counts. If the marker or a later '&lt;' is
        /// missing, name keeps its incoming value. A marker followed at once by '&lt;' leaves name
        /// empty, so the result is false.
        /// </summary>
        private static bool GetInfo(string input, string keyString, ref string name)
        {            
            int firstPosition = input.IndexOf(keyString);
            if (firstPosition != -1)
            {
                int nameStart =firstPosition+ keyString.Length;
                int nameEnd = input.IndexOf("<", nameStart);
                if (nameEnd != -1)
                {
                    name = input.Substring(nameStart, nameEnd - nameStart);
                }

            }
            return name.Length > 0;
        }
    }
}
