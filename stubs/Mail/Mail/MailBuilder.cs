// Stand-in for the Limilabs Mail.dll MailBuilder, holding only the member the project calls; MimeKit parses the message.
using System.IO;
using MimeKit;

namespace Limilabs.Mail
{
    public class MailBuilder
    {
        public IMail CreateFromEml(byte[] eml)
        {
            using (var stream = new MemoryStream(eml))
                return new MimeMail(MimeMessage.Load(stream));
        }
    }
}
