/*
 * Holds the values of one notification as get/set properties over private fields, with no
 * behaviour of its own. Six members are strings, among them Toids, Subject, Content and three time
 * or date values; five are integers: Fromid, Attachmentid, Notifytype, Istop and Issms. Every
 * property stores exactly what it is given, so formats and ranges are left entirely to the code
 * that sets and reads them.
 */
namespace ZenviVia.Model
{
    public class pureNotify
    {
        public pureNotify()
        {
        }
        /// <summary>
        /// Toids is one string, so if it holds several ids they share a single value whose
        /// separator is not defined here.
        /// </summary>
        private string toids;
        public string Toids
        {
            get
            {
                return toids;
            }
            set
            {
                toids = value;
            }
        }
        private string subject;
        public string Subject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
            }
        }
        private string content;
        public string Content
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
            }
        }
        /// <summary>
        /// Senttime, Begindate and Enddate are strings; nothing here checks that any of them parses
        /// as a date or that Begindate comes before Enddate.
        /// </summary>
        private string senttime;
        public string Senttime
        {
            get
            {
                return senttime;
            }
            set
            {
                senttime = value;
            }
        }
        private string begindate;
        public string Begindate
        {
            get
            {
                return begindate;
            }
            set
            {
                begindate = value;
            }
        }
        private string enddate;
        public string Enddate
        {
            get
            {
                return enddate;
            }
            set
            {
                enddate = value;
            }
        }
        private int fromid;
        public int Fromid
        {
            get
            {
                return fromid;
            }
            set
            {
                fromid = value;
            }
        }
        /// <summary>
        /// Attachmentid defaults to zero like the other integers, so an unassigned value reads the
        /// same as an explicit zero.
        /// </summary>
        private int attachmentid;
        public int Attachmentid
        {
            get
            {
                return attachmentid;
            }
            set
            {
                attachmentid = value;
            }
        }
        private int notifytype;
        public int Notifytype
        {
            get
            {
                return notifytype;
            }
            set
            {
                notifytype = value;
            }
        }
        /// <summary>
        /// Istop and Issms are int, not bool, so any integer is accepted; nothing restricts them to
        /// zero and one.
        /// </summary>
        private int istop;
        public int Istop
        {
            get
            {
                return istop;
            }
            set
            {
                istop = value;
            }
        }
        private int issms;
        public int Issms
        {
            get
            {
                return issms;
            }
            set
            {
                issms = value;
            }
        }
    }
}
