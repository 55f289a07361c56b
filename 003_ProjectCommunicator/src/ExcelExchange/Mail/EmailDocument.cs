/*
 * Holds the details of one spreadsheet attachment saved from a received email: where it was stored
 * on disk, who sent it and when.
 */
using System;

namespace ProjectCommunicator.ExcelExchange.Mail
{
    internal class EmailDocument
    {
        public EmailDocument()
        {
            // Each instance gets a fresh random Guid when it is built; the public setter can still
            // replace it.
            Guid = Guid.NewGuid();
        }

        public Guid Guid { get; set; }
        public string FileName { get; set; }
        public string OriginalFileName { get; set; }
        public string FilePath { get; set; }
        public string FromName { get; set; }
        public string FromAddress { get; set; }
        public DateTime Received { get; set; }
        public DateTime Sent { get; set; }
        public bool Imported { get; set; }
        public EmailDocument ReplyTo { get; set; }
    }
}
