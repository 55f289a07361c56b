// Stand-in for the Limilabs Mail.dll mail message interface, holding only the members the project calls.
using System;
using System.Collections.Generic;
using Limilabs.Mail.Headers;

namespace Limilabs.Mail
{
    public interface IMail
    {
        IEnumerable<MimeData> Attachments { get; }
        IList<MailBox> From { get; }
        DateTime? Date { get; }
    }
}
