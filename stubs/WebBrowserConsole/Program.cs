/*
 * Stand-in for WebBrowserConsole.exe, the program that File2TxtConverter starts off the STA thread
 * to turn an .mht into HTML: WebBrowserConsole "<source>" "<dest>" html. A browser engine is not
 * rebuilt here: it reads the .mht as the MIME file it is, through MsgReader, and writes the HTML
 * part (else the text part) to the dest file.
 */
using System.IO;
using MsgReader.Mime;

namespace WebBrowserConsole
{
    class Program
    {
        static int Main(string[] args)
        {
            Message mht = Message.Load(new FileInfo(args[0]));
            MessagePart part = mht.HtmlBody ?? mht.TextBody;
            if (part == null)
            {
                return 1;
            }
            File.WriteAllText(args[1], part.GetBodyAsText());
            return 0;
        }
    }
}
