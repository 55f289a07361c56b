// Stand-in for the Limilabs Mail.dll SMTP client, holding only the members the project calls; MailKit's SmtpClient does the work.
using Limilabs.Mail;
using MailKit.Net.Smtp;

namespace Limilabs.Client.SMTP
{
    public class Smtp : ClientBase<SmtpClient>
    {
        public Smtp() : base(new SmtpClient())
        {
        }

        // MailKit picks the best of the mechanisms the server offers.
        public void UseBestLogin(string user, string password)
        {
            Run(() => client.Authenticate(user, password));
        }

        // A sender, recipient or message refused by the server is a failed status, not an exception.
        public SendMessageResult SendMessage(IMail mail)
        {
            return Run(() =>
            {
                try
                {
                    client.Send(((MimeMail)mail).Message);
                    return new SendMessageResult(SendMessageStatus.Success);
                }
                catch (SmtpCommandException)
                {
                    return new SendMessageResult(SendMessageStatus.Failure);
                }
            });
        }
    }
}
