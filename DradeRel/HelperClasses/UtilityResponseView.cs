/*
 * Carries a ReqAModel created in the constructor from the auth flag and message, alongside five
 * independent string values. Callers set and read those strings after construction, and nothing
 * here assigns them.
 */
namespace DradeRel.HelperClasses
{
    public class UtilityResponseView
    {
        ReqAModel _reqMod;
        public ReqAModel reqMod 
        {
            get { return _reqMod; } 
            set { _reqMod = value; } 
        }

        string _cltLocDT;
        string _cltRemDT;
        string _cltSSDT;
        string _cltVPDT;
        string _cltProcDT;

        public string CltLocDT { get => _cltLocDT; set => _cltLocDT = value; }
        public string CltRemDT { get => _cltRemDT; set => _cltRemDT = value; }
        public string CltSSDT { get => _cltSSDT; set => _cltSSDT = value; }
        public string CltVPDT { get => _cltVPDT; set => _cltVPDT = value; }
        public string CltProcDT { get => _cltProcDT; set => _cltProcDT = value; }

        /// <summary>
        /// Message defaults to an empty string, so callers may pass only the flag; the five strings
        /// stay null until assigned.
        /// </summary>
        public UtilityResponseView(bool isAuth, string Message = "")
        {
            reqMod = new ReqAModel(isAuth, Message);
        }
    }
}
