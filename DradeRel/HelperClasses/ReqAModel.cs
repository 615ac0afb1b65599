/*
 * Holds the outcome of a request check, a validity flag and a failure reason, both settable after
 * construction.
 */
namespace DradeRel.HelperClasses
{
    public class ReqAModel
    {
        private bool _isReqValid;
        private string _reqFailureReason;

        /// <summary>
        /// The reason defaults to an empty string, so a passing result can be built from the flag
        /// alone.
        /// </summary>
        public ReqAModel(bool isAuth, string Message = "")
        {
            _isReqValid = isAuth;
            _reqFailureReason = Message;
        }

        public bool isReqValid
        {
            get { return _isReqValid; }
            set { _isReqValid = value; }
        }
        public string reqFailureReason
        {
            get { return _reqFailureReason; }
            set { _reqFailureReason = value; }
        }
    }
}
