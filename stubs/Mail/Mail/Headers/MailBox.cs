// Stand-in for the Limilabs Mail.dll MailBox, holding only the members the project calls; MimeKit parses the address.
using System;
using MimeKit;

namespace Limilabs.Mail.Headers
{
    public class MailBox
    {
        public MailBox(string address) : this(Parse(address))
        {
        }

        internal MailBox(MailboxAddress mailbox)
        {
            Name = mailbox.Name;
            Address = mailbox.Address;
        }

        public string Name { get; }
        public string Address { get; }

        private static MailboxAddress Parse(string address)
        {
            try
            {
                return MailboxAddress.Parse(new ParserOptions { AllowAddressesWithoutDomain = false }, address);
            }
            catch (ParseException ex)
            {
                throw new ArgumentException(ex.Message, nameof(address), ex);
            }
        }
    }
}
