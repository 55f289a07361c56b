// Stand-in for the Limilabs Mail.dll POP3 client, holding only the members the project calls; MailKit's Pop3Client does the work.
using System.Collections.Generic;
using System.IO;
using MailKit.Net.Pop3;

namespace Limilabs.Client.POP3
{
    public class Pop3 : ClientBase<Pop3Client>
    {
        // The message UIDs of this session, in server order; a message's index is its place here.
        IList<string> uids;

        public Pop3() : base(new Pop3Client())
        {
        }

        public void Login(string user, string password)
        {
            Run(() => client.Authenticate(user, password));
        }

        public IList<string> GetAll()
        {
            return uids = Run(() => client.GetMessageUids());
        }

        // Returns the message as it is stored on the server (eml bytes).
        public byte[] GetMessageByUID(string uid)
        {
            return Run(() =>
            {
                using (var eml = new MemoryStream())
                using (var stream = client.GetStream((uids ?? client.GetMessageUids()).IndexOf(uid)))
                {
                    stream.CopyTo(eml);
                    return eml.ToArray();
                }
            });
        }
    }
}
