// Stand-in for the Limilabs Mail.dll type of this name: any failure talking to the server (MailKit's exception is the inner one).
using System;

namespace Limilabs.Client
{
    public class ServerException : Exception
    {
        public ServerException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
