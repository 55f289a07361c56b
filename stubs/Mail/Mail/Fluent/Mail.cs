// Stand-in for the Limilabs Mail.dll fluent message builder entry point, holding only the member the project calls.
namespace Limilabs.Mail.Fluent
{
    public static class Mail
    {
        public static IFluentMail Html(string html)
        {
            return new FluentMail(html);
        }
    }
}
