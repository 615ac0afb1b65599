/*
 * Reports an acObject with integer x and y positions; it has no continue flag, so handlers only
 * receive data.
 */
namespace AxACPDFCREACTIVEX
{
    public class _IPDFCreactiveXEvents_MouseUpEvent
    {
        public ACPDFCREACTIVEX.acObject pObject;
        public int xPos;
        public int yPos;

        public _IPDFCreactiveXEvents_MouseUpEvent(ACPDFCREACTIVEX.acObject pObject, int xPos, int yPos)
        {
            this.pObject = pObject;
            this.xPos = xPos;
            this.yPos = yPos;
        }
    }
}
