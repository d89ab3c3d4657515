/*
 * Holds the values of one alert as plain properties with no logic: three text values and four
 * integers. Each property reads and writes its own private field directly, so nothing is checked,
 * converted or defaulted on the way in or out.
 */
namespace ZenviVia.Model
{
    public class pureAlert
    {
        /// <summary>
        /// The constructor assigns nothing, so the string properties start as null and the integer
        /// ones as zero until a caller sets them.
        /// </summary>
        public pureAlert()
        {
        }
        private string alerttitle;
        public string Alerttitle
        {
            get
            {
                return alerttitle;
            }
            set
            {
                alerttitle = value;
            }
        }
        private string alertcontent;
        public string Alertcontent
        {
            get
            {
                return alertcontent;
            }
            set
            {
                alertcontent = value;
            }
        }
        /// <summary>
        /// Alerttime is kept as a string, not a date, so any text is accepted and no parsing or
        /// format check happens here.
        /// </summary>
        private string alerttime;
        public string Alerttime
        {
            get
            {
                return alerttime;
            }
            set
            {
                alerttime = value;
            }
        }
        /// <summary>
        /// Alerttype, Alertinterval, Loopnumber and AlertenLoop take any integer, including
        /// negatives; nothing here limits their range.
        /// </summary>
        private int alerttype;
        public int Alerttype
        {
            get
            {
                return alerttype;
            }
            set
            {
                alerttype = value;
            }
        }
        private int alertinterval;
        public int Alertinterval
        {
            get
            {
                return alertinterval;
            }
            set
            {
                alertinterval = value;
            }
        }
        private int loopnumber;
        public int Loopnumber
        {
            get
            {
                return loopnumber;
            }
            set
            {
                loopnumber = value;
            }
        }
        private int alertenLoop;
        public int AlertenLoop
        {
            get
            {
                return alertenLoop;
            }
            set
            {
                alertenLoop = value;
            }
        }
    }
}
