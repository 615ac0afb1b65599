/*
 * Wraps a single object reference for handlers, with no flag field.
 */
namespace AxACPDFCREACTIVEX
{
    public class _IPDFCreactiveXEvents_ObjectTextChangeEvent
    {
        public object pObject;

        public _IPDFCreactiveXEvents_ObjectTextChangeEvent(object pObject)
        {
            this.pObject = pObject;
        }
    }
}
