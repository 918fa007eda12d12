/*
 * Stand-in for Aspose.Email (a paid library that is not used here), with only the members that
 * File2TxtConverter calls. It hands an Outlook .msg on to MsgReader's Storage.Message and any MIME
 * file (.eml, or a .doc that is really MIME) on to MsgReader's Mime.Message.
 */
using System.IO;
using MsgReader.Mime;
using MsgReader.Outlook;

namespace Aspose.Email.Mail
{
    public class MailMessage
    {
        /// <summary>
        /// The HTML body where the message has one, else its text body.
        /// </summary>
        public string Body { get; private set; }

        public static MailMessage Load(string path)
        {
            MailMessage mail = new MailMessage();
            byte[] data = File.ReadAllBytes(path);
            // an Outlook .msg is an OLE compound file
            if (data.Length > 4 && data[0] == 0xD0 && data[1] == 0xCF && data[2] == 0x11 && data[3] == 0xE0)
            {
                using (Storage.Message msg = new Storage.Message(new MemoryStream(data), FileAccess.Read, false))
                {
                    mail.Body = msg.BodyHtml ?? msg.BodyText;
                }
            }
            else
            {
                Message msg = new Message(data);
                MessagePart part = msg.HtmlBody ?? msg.TextBody;
                mail.Body = part == null ? null : part.GetBodyAsText();
            }
            return mail;
        }
    }
}
