/*
 * Gives handlers an acObject plus an integer continue flag; both are public fields a handler may
 * reassign.
 */
namespace AxACPDFCREACTIVEX
{
    public class _IPDFCreactiveXEvents_NewObjectEvent
    {
        public ACPDFCREACTIVEX.acObject pObject;
        public int @continue;

        public _IPDFCreactiveXEvents_NewObjectEvent(ACPDFCREACTIVEX.acObject pObject, int @continue)
        {
            this.pObject = pObject;
            this.@continue = @continue;
        }
    }
}
