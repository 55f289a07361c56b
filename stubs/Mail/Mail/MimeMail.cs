// Stand-in for the Limilabs Mail.dll: its IMail, made from a MimeKit MimeMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using Limilabs.Mail.Headers;
using MimeKit;

namespace Limilabs.Mail
{
    internal class MimeMail : IMail
    {
        internal readonly MimeMessage Message;

        internal MimeMail(MimeMessage message)
        {
            Message = message;
        }

        public IEnumerable<MimeData> Attachments => Message.Attachments.OfType<MimePart>().Select(p => new MimeData(p));
        public IList<MailBox> From => Message.From.Mailboxes.Select(m => new MailBox(m)).ToList();
        public DateTime? Date => Message.Headers.Contains(HeaderId.Date) ? Message.Date.LocalDateTime : (DateTime?)null;
    }
}
