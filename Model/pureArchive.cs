/*
 * Carries one person's archive record as a flat set of get/set properties over private fields,
 * with no behaviour beyond storing values. Nine members are integers and fourteen are strings. The
 * integer members such as Usersex, Userstatus and Userismarried hold whatever numeric codes a
 * caller assigns, since nothing here maps them to meanings or checks their range. Callers fill the
 * properties one by one after construction, and any they skip keep their default.
 */
namespace ZenviVia.Model
{
    public class pureArchive
    {
        /// <summary>
        /// The empty constructor leaves strings null and integers zero, so an unset integer
        /// property cannot be told apart from one explicitly set to zero.
        /// </summary>
        public pureArchive()
        { }
        private int userid;
        public int Userid
        {
            get { return userid; }
            set { userid = value; }
        }
        private int userinfonumber;
        public int Userinfonumber
        {
            get { return userinfonumber; }
            set { userinfonumber = value; }
        }
        private int usersex;
        public int Usersex
        {
            get { return usersex; }
            set { usersex = value; }
        }
        private int userstatus;
        public int Userstatus
        {
            get { return userstatus; }
            set { userstatus = value; }
        }
        /// <summary>
        /// Userdescription is typed int, so it can only hold a number; storing text in it would
        /// need the property type changed.
        /// </summary>
        private int userdescription;
        public int Userdescription
        {
            get { return userdescription; }
            set { userdescription = value; }
        }
        private int userhealthystatus;
        public int Userhealthystatus
        {
            get { return userhealthystatus; }
            set { userhealthystatus = value; }
        }
        private int userismarried;
        public int Userismarried
        {
            get { return userismarried; }
            set { userismarried = value; }
        }
        private int userpolitical;
        public int Userpolitical
        {
            get { return userpolitical; }
            set { userpolitical = value; }
        }
        private int usernationality;
        public int Usernationality
        {
            get { return usernationality; }
            set { usernationality = value; }
        }
        private string username;
        public string Username
        {
            get { return username; }
            set { username = value; }
        }
        /// <summary>
        /// Userphoto is a plain string; nothing here loads, opens or checks whatever it refers to.
        /// </summary>
        private string userphoto;
        public string Userphoto
        {
            get { return userphoto; }
            set { userphoto = value; }
        }
        private string userunit;
        public string Userunit
        {
            get { return userunit; }
            set { userunit = value; }
        }
        private string userdepartment;
        public string Userdepartment
        {
            get { return userdepartment; }
            set { userdepartment = value; }
        }
        private string usernativeplace;
        public string Usernativeplace
        {
            get { return usernativeplace; }
            set { usernativeplace = value; }
        }
        private string userposition;
        public string Userposition
        {
            get { return userposition; }
            set { userposition = value; }
        }
        private string userjob;
        public string Userjob
        {
            get { return userjob; }
            set { userjob = value; }
        }
        private string usertel;
        public string Usertel
        {
            get { return usertel; }
            set { usertel = value; }
        }
        private string usermobile;
        public string Usermobile
        {
            get { return usermobile; }
            set { usermobile = value; }
        }
        private string useraddress;
        public string Useraddress
        {
            get { return useraddress; }
            set { useraddress = value; }
        }
        private string userpost;
        public string Userpost
        {
            get { return userpost; }
            set { userpost = value; }
        }
        private string userremarks;
        public string Userremarks
        {
            get { return userremarks; }
            set { userremarks = value; }
        }
        /// <summary>
        /// Userbirthdate and Userarchiveadddate are strings that are never parsed, so their format
        /// is whatever the caller supplies and any comparison of them compares text unless parsed
        /// first.
        /// </summary>
        private string userbirthdate;
        public string Userbirthdate
        {
            get { return userbirthdate; }
            set { userbirthdate = value; }
        }
        private string userarchiveadddate;
        public string Userarchiveadddate
        {
            get { return userarchiveadddate; }
            set { userarchiveadddate = value; }
        }


    }
}
