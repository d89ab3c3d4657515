/*
 * Stores one contact entry as independent get/set properties over private fields, with no
 * validation, defaults or computed values. Four members are integers (Userid, Groupid, Usersex,
 * Userministration) and the rest are strings. The Userenter* group and the Userhome* group each
 * hold an address, a telephone value and a post value, and the Userenter* group also has a fax, so
 * both groups can be filled side by side on one object. Nothing ties the properties together, so
 * any subset may be set while the rest stay at their defaults.
 */
namespace ZenviVia.Model
{
    public class pureContact
    {
        /// <summary>
        /// The constructor assigns nothing: reading Username on a fresh object gives null rather
        /// than an empty string, and each integer reads zero.
        /// </summary>
        public pureContact()
        {

        }
        private string username;
        public string Username
        {
            get
            {
                return username;
            }
            set
            {
                username = value;
            }
        }
        private string usernickname;
        public string Usernickname
        {
            get
            {
                return usernickname;
            }
            set
            {
                usernickname = value;
            }
        }
        private string userentername;
        public string Userentername
        {
            get
            {
                return userentername;
            }
            set
            {
                userentername = value;
            }
        }
        private string userenteraddress;
        public string Userenteraddress
        {
            get
            {
                return userenteraddress;
            }
            set
            {
                userenteraddress = value;
            }
        }
        private string userenterpost;
        public string Userenterpost
        {
            get
            {
                return userenterpost;
            }
            set
            {
                userenterpost = value;
            }
        }
        private string userentertel;
        public string Userentertel
        {
            get
            {
                return userentertel;
            }
            set
            {
                userentertel = value;
            }
        }
        private string userenterfax;
        public string Userenterfax
        {
            get
            {
                return userenterfax;
            }
            set
            {
                userenterfax = value;
            }
        }
        private string userhomeaddress;
        public string Userhomeaddress
        {
            get
            {
                return userhomeaddress;
            }
            set
            {
                userhomeaddress = value;
            }
        }
        private string userhometel;
        public string Userhometel
        {
            get
            {
                return userhometel;
            }
            set
            {
                userhometel = value;
            }
        }
        private string userhomepost;
        public string Userhomepost
        {
            get
            {
                return userhomepost;
            }
            set
            {
                userhomepost = value;
            }
        }
        private string usermobilenumber;
        public string Usermobilenumber
        {
            get
            {
                return usermobilenumber;
            }
            set
            {
                usermobilenumber = value;
            }
        }
        /// <summary>
        /// Userqq, Usermsn and Usericq are separate strings with no format rules; each may be null,
        /// empty or any text.
        /// </summary>
        private string userqq;
        public string Userqq
        {
            get
            {
                return userqq;
            }
            set
            {
                userqq = value;
            }
        }
        private string usermsn;
        public string Usermsn
        {
            get
            {
                return usermsn;
            }
            set
            {
                usermsn = value;
            }
        }
        private string usericq;
        public string Usericq
        {
            get
            {
                return usericq;
            }
            set
            {
                usericq = value;
            }
        }
        private string userremarks;
        public string Userremarks
        {
            get
            {
                return userremarks;
            }
            set
            {
                userremarks = value;
            }
        }
        /// <summary>
        /// Userbirthdate is text and is never parsed here, so an invalid date is stored exactly as
        /// given.
        /// </summary>
        private string userbirthdate;
        public string Userbirthdate
        {
            get
            {
                return userbirthdate;
            }
            set
            {
                userbirthdate = value;
            }
        }
        private int userid;
        public int Userid
        {
            get
            {
                return userid;
            }
            set
            {
                userid = value;
            }
        }
        /// <summary>
        /// Groupid is only a number here; nothing checks that it matches an existing group, and
        /// zero is both the default and a value a caller could assign.
        /// </summary>
        private int groupid;
        public int Groupid
        {
            get
            {
                return groupid;
            }
            set
            {
                groupid = value;
            }
        }
        private int usersex;
        public int Usersex
        {
            get
            {
                return usersex;
            }
            set
            {
                usersex = value;
            }
        }
        /// <summary>
        /// Userministration, like Usersex, keeps whatever integer code is set, without any range
        /// check.
        /// </summary>
        private int userministration;
        public int Userministration
        {
            get
            {
                return userministration;
            }
            set
            {
                userministration = value;
            }
        }
    }

}
