/*
 * Passes an object, a result string and an integer continue flag to handlers; being a class, any
 * field a handler assigns stays visible to the raiser.
 */
namespace AxACPDFCREACTIVEX
{
    public class _IPDFCreactiveXEvents_EvaluateExpressionEvent
    {
        public object pObject;
        public string result;
        public int @continue;

        public _IPDFCreactiveXEvents_EvaluateExpressionEvent(object pObject, string result, int @continue)
        {
            this.pObject = pObject;
            this.result = result;
            this.@continue = @continue;
        }
    }
}
