// Stand-in for the Limilabs Mail.dll result of Smtp.SendMessage, holding only the member the project reads.
namespace Limilabs.Client.SMTP
{
    public class SendMessageResult
    {
        internal SendMessageResult(SendMessageStatus status)
        {
            Status = status;
        }

        public SendMessageStatus Status { get; }
    }
}
