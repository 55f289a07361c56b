using System;

namespace ProjectCommunicator.ExcelExchange.Document
{
    /// <summary>
    /// Represents a mail recipient
    /// </summary>
    public abstract class DocRecipientInfo
    {
       /// <summary>
       /// Replaces characters that Windows does not allow in file names with '-'. For example,
       /// "A/B:C" becomes "A-B-C".
       /// </summary>
       public virtual string GetFilenamePart()
        {
            return this.ToString().Replace('\\', '-').Replace('/', '-').Replace(':', '-').Replace('*', '-').Replace('?', '-')
                .Replace('"', '-').Replace('<', '-').Replace('>', '-').Replace('|', '-');
        }

        /// <summary>
        /// Gets the recepient email
        /// </summary>
        public abstract string EmailAddress { get; } 

        /// <summary>
        /// Recipients match on email address, ignoring case. Any failed cast or null address makes
        /// them unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            try
            {
                DocRecipientInfo r = (DocRecipientInfo)obj;
                return (this.EmailAddress.ToUpper() == r.EmailAddress.ToUpper());
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// The hash ignores case, as Equals does.
        /// </summary>
        public override int GetHashCode()
        {
            return this.EmailAddress.ToUpper().GetHashCode();
        }
    }

    /// <summary>
    /// Represents a recipient -- a MSProject resource
    /// </summary>
    public class DocRecipientResource : DocRecipientInfo
    {
        private string emailAddress;
        private string resName;

        public DocRecipientResource(string resName, string emailAddress)
        {
            this.resName = resName;
            this.emailAddress = emailAddress;
        }

        /// <summary>
        /// Gets the recepient email
        /// </summary>
        public override string EmailAddress
        {
            get { return this.emailAddress; }
        }

       /// <summary>
       /// The resource name is also what the tracker stores as the recipient and matches on when
       /// resending.
       /// </summary>
       public override string ToString()
        {
            return this.resName;
        }
    }

    /// <summary>
    /// Represents a recipient -- a manager of the Project
    /// </summary>
    public class DocRecipientCurator : DocRecipientInfo
    {
        private string emailAddress;

        public DocRecipientCurator(string curatorEmail)
        {
            this.emailAddress = curatorEmail;
        }

        /// <summary>
        /// Gets the recepient email
        /// </summary>
        public override string EmailAddress
        {
            get { return this.emailAddress; }
        }

        /// <summary>
        /// A curator is shown, and matched when resending, by its email address.
        /// </summary>
        public override string ToString()
        {
            return this.EmailAddress;
        }
    }
}
