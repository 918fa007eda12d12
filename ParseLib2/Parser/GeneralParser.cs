/*
 * Reports success without reading the input or touching items.
 */
using System.Collections.Generic;

namespace ParseLib2.Parser
{
    class GeneralParser : BaseResumeParser
    {
        public override bool Parse(string input, ref Dictionary<string, string> items)
        {
            return true;
        }
    }
}
