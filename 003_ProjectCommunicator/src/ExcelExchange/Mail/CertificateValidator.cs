/*
 * Accepts a mail server's certificate during the TLS handshake only when the platform reports no
 * SSL policy errors, and rejects it on any error.
 */
using System.Net.Security;
using Limilabs.Client;

namespace ProjectCommunicator.ExcelExchange.Mail
{
    internal static class CertificateValidator
    {
        public static void Validate(object sender, ServerCertificateValidateEventArgs e)
        {
            if (e.SslPolicyErrors == SslPolicyErrors.None)
            {
                e.IsValid = true;
            }
            else
            {
                e.IsValid = false;
            }
        }
    }
}
