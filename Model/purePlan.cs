/*
 * Holds the fields of one plan as get/set properties over private fields, with no logic, so each
 * value is stored and returned exactly as assigned. Ten members are strings, including the begin,
 * end and create times and the names of the manager and creator; seven are integers, including
 * ids, Plancompletepercent and Planstatus. Names and ids sit side by side (Planmanagername with
 * Planmanagerid, Plancreatername with Plancreaterid, Planattachmentname with Planattachmentid),
 * and nothing here keeps each pair consistent.
 */
namespace ZenviVia.Model
{
    public class purePlan
    {
        /// <summary>
        /// The constructor assigns nothing, so strings start null and integers zero.
        /// </summary>
        public purePlan()
        {

        }
        private string planname;
        public string Planname
        {
            get { return planname; }
            set { planname = value; }
        }
        private string plancontent;
        public string Plancontent
        {
            get { return plancontent; }
            set { plancontent = value; }
        }
        /// <summary>
        /// Planbegindate and Planenddate are strings; nothing checks that either parses as a date
        /// or that the begin value comes before the end value.
        /// </summary>
        private string planbegindate;
        public string Planbegindate
        {
            get { return planbegindate; }
            set { planbegindate = value; }
        }
        private string planenddate;
        public string Planenddate
        {
            get { return planenddate; }
            set { planenddate = value; }
        }
        /// <summary>
        /// Planparticipator is a single string, so if it lists several people they share one value
        /// with no separator defined here.
        /// </summary>
        private string planparticipator;
        public string Planparticipator
        {
            get { return planparticipator; }
            set { planparticipator = value; }
        }
        private string planmanagername;
        public string Planmanagername
        {
            get { return planmanagername; }
            set { planmanagername = value; }
        }
        private string plancreatername;
        public string Plancreatername
        {
            get { return plancreatername; }
            set { plancreatername = value; }
        }
        private string plancreatetime;
        public string Plancreatetime
        {
            get { return plancreatetime; }
            set { plancreatetime = value; }
        }
        private string planattachmentname;
        public string Planattachmentname
        {
            get { return planattachmentname; }
            set { planattachmentname = value; }
        }
        private string planremarks;
        public string Planremarks
        {
            get { return planremarks; }
            set { planremarks = value; }
        }
        private int plantypeid;
        public int Plantypeid
        {
            get { return plantypeid; }
            set { plantypeid = value; }
        }
        private int planareaid;
        public int Planareaid
        {
            get { return planareaid; }
            set { planareaid = value; }
        }
        private int planmanagerid;
        public int Planmanagerid
        {
            get { return planmanagerid; }
            set { planmanagerid = value; }
        }
        private int plancreaterid;
        public int Plancreaterid
        {
            get { return plancreaterid; }
            set { plancreaterid = value; }
        }
        private int planattachmentid;
        public int Planattachmentid
        {
            get { return planattachmentid; }
            set { planattachmentid = value; }
        }
        /// <summary>
        /// Plancompletepercent accepts any int; nothing clamps it to a 0 to 100 range, so 150 or -5
        /// is stored as given.
        /// </summary>
        private int plancompletepercent;
        public int Plancompletepercent
        {
            get { return plancompletepercent; }
            set { plancompletepercent = value; }
        }
        /// <summary>
        /// Planstatus, like Plantypeid and Planareaid, holds whatever integer code a caller
        /// assigns, with no range check here.
        /// </summary>
        private int planstatus;
        public int Planstatus
        {
            get { return planstatus; }
            set { planstatus = value; }
        }

    }
}
