/*
 * Carries an object and an integer continue flag to handlers; both fields are public and can be
 * overwritten after construction.
 */
namespace AxACPDFCREACTIVEX
{
    public class _IPDFCreactiveXEvents_ActivateObjectEvent
    {
        public object pObject;
        public int @continue;

        public _IPDFCreactiveXEvents_ActivateObjectEvent(object pObject, int @continue)
        {
            this.pObject = pObject;
            this.@continue = @continue;
        }
    }
}
