// Stand-in for the Limilabs Mail.dll enum of this name.
namespace Limilabs.Client.SMTP
{
    public enum SendMessageStatus
    {
        Success,
        Failure
    }
}
