/*
 * Holds the data for one e-mail document: file names and path, sender, send and receive times, an
 * import flag and the document it replies to; each new instance gets a fresh random GUID.
 */
using System;

namespace ProjectCommunicator.EmailExchange
{
	public class EmailDocument
	{
		public EmailDocument()
		{
			GUID = Guid.NewGuid();
		}

		public Guid GUID { get; set; }
		public String FileName { get; set; }
		public String OriginalFileName { get; set; }
		public String FilePath { get; set; }
		public String FromName { get; set; }
		public String FromAddress { get; set; }
		public DateTime Received { get; set; }
		public DateTime Sent { get; set; }
		public bool Imported { get; set; }
		public EmailDocument ReplyTo { get; set; }
	}
}
