// Stand-in for the Limilabs Mail.dll: its IFluentMail, building a MimeKit MimeMessage.
using Limilabs.Mail.Headers;
using MimeKit;

namespace Limilabs.Mail.Fluent
{
    internal class FluentMail : IFluentMail
    {
        private readonly MimeMessage message = new MimeMessage();
        private readonly BodyBuilder body = new BodyBuilder();

        // An empty HTML body is left out, so the text body alone is sent.
        internal FluentMail(string html)
        {
            body.HtmlBody = string.IsNullOrEmpty(html) ? null : html;
        }

        public IFluentMail Subject(string subject)
        {
            message.Subject = subject;
            return this;
        }

        public IFluentMail Text(string text)
        {
            body.TextBody = text;
            return this;
        }

        public IFluentMail AddAttachment(string path)
        {
            body.Attachments.Add(path);
            return this;
        }

        public IFluentMail From(MailBox from)
        {
            message.From.Add(new MailboxAddress(from.Name, from.Address));
            return this;
        }

        public IFluentMail To(MailBox to)
        {
            message.To.Add(new MailboxAddress(to.Name, to.Address));
            return this;
        }

        public IMail Create()
        {
            message.Body = body.ToMessageBody();
            return new MimeMail(message);
        }
    }
}
