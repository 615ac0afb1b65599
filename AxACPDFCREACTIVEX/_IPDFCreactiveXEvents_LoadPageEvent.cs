/*
 * Holds a page number and an integer continue flag; the constructor checks neither value's range.
 */
namespace AxACPDFCREACTIVEX
{
    public class _IPDFCreactiveXEvents_LoadPageEvent
    {
        public int pageNumber;
        public int @continue;

        public _IPDFCreactiveXEvents_LoadPageEvent(int pageNumber, int @continue)
        {
            this.pageNumber = pageNumber;
            this.@continue = @continue;
        }
    }
}
