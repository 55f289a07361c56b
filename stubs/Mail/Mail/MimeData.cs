// Stand-in for the Limilabs Mail.dll attachment type, holding only the members the project calls; wraps a MimeKit MimePart.
using System.IO;
using MimeKit;

namespace Limilabs.Mail
{
    public class MimeData
    {
        private readonly MimePart part;

        internal MimeData(MimePart part)
        {
            this.part = part;
        }

        public string FileName => part.FileName;
        // The file name without characters a file name may not hold (path separators among them).
        public string SafeFileName => string.Concat((FileName ?? string.Empty).Split(Path.GetInvalidFileNameChars()));

        public void Save(string path)
        {
            using (var file = File.Create(path))
                part.Content.DecodeTo(file);
        }
    }
}
