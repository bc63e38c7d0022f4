/*
 * Mutable data holder for an outgoing email: subject, body, sender and recipient text, and an HTML
 * flag. It also carries two extra flags, an integer id and a Version2 with the message. Each
 * property only reads or writes its backing field with no checks, so null or empty values pass
 * through unchanged.
 */
namespace TelraRix
{
    public class EmailRequest
    {
        #region Fields

        private string subject;
        private string body;
        private string from;
        private string to;
        private bool isHtml;
        private int lastId;
        private bool isCrash;
        private bool isForced;
        private Version2 trVersion;
        #endregion


        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }


        public string Body
        {
            get { return body; }
            set { body = value; }
        }


        public string From
        {
            get { return from; }
            set { from = value; }
        }


        public string To
        {
            get { return to; }
            set { to = value; }
        }


        public bool IsHtml
        {
            get { return isHtml; }
            set { isHtml = value; }
        }


        public int LastId
        {
            get { return lastId; }
            set { lastId = value; }
        }

        public bool IsCrash
        {
            get { return isCrash; }
            set { isCrash = value; }
        }

        public bool IsForced
        {
            get { return isForced; }
            set { isForced = value; }
        }

        /// <summary>
        /// Version2 == compares only major, minor and build, so versions that differ only in
        /// revision or VersionType count as equal.
        /// </summary>
        public Version2 TRVersion
        {
            get { return trVersion; }
            set { trVersion = value; }
        }
    }
}
