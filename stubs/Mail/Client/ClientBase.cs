// Stand-in for the Limilabs Mail.dll client base: connect, certificate check, close, shared by Smtp and Pop3 and done by a MailKit client.
using System;
using MailKit;
using MailKit.Security;

namespace Limilabs.Client
{
    public abstract class ClientBase<T> : IDisposable where T : MailService
    {
        protected readonly T client;

        public event EventHandler<ServerCertificateValidateEventArgs> ServerCertificateValidate;

        protected ClientBase(T client)
        {
            this.client = client;
            client.ServerCertificateValidationCallback = (s, certificate, chain, errors) =>
            {
                var e = new ServerCertificateValidateEventArgs(errors);
                ServerCertificateValidate?.Invoke(this, e);
                return e.IsValid;
            };
        }

        public void Connect(string host, int port, bool ssl)
        {
            Run(() => client.Connect(host, port, ssl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.None));
        }

        public void Close()
        {
            Run(() => client.Disconnect(true));
        }

        public void Dispose()
        {
            client.Dispose();
        }

        // Socket, TLS, protocol, command and login failures all reach the callers as ServerException.
        protected TResult Run<TResult>(Func<TResult> action)
        {
            try
            {
                return action();
            }
            catch (Exception ex) when (!(ex is ArgumentException))
            {
                throw new ServerException(ex.Message, ex);
            }
        }

        protected void Run(Action action)
        {
            Run(() => { action(); return 0; });
        }
    }
}
