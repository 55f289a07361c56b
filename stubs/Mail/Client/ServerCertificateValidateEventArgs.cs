// Stand-in for the Limilabs Mail.dll type of this name, holding only the members the project calls.
using System;
using System.Net.Security;

namespace Limilabs.Client
{
    public class ServerCertificateValidateEventArgs : EventArgs
    {
        internal ServerCertificateValidateEventArgs(SslPolicyErrors errors)
        {
            SslPolicyErrors = errors;
            IsValid = errors == SslPolicyErrors.None;
        }

        public SslPolicyErrors SslPolicyErrors { get; }
        public bool IsValid { get; set; }
    }
}
