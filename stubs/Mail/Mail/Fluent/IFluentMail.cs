// Stand-in for the Limilabs Mail.dll fluent message builder interface, holding only the members the project calls.
using Limilabs.Mail.Headers;

namespace Limilabs.Mail.Fluent
{
    public interface IFluentMail
    {
        IFluentMail Subject(string subject);
        IFluentMail Text(string text);
        IFluentMail AddAttachment(string path);
        IFluentMail From(MailBox from);
        IFluentMail To(MailBox to);
        IMail Create();
    }
}
