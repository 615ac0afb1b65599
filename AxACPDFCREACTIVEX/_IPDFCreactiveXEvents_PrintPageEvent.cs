/*
 * Holds a page number and an integer continue flag; the constructor stores both without any range
 * check.
 */
namespace AxACPDFCREACTIVEX
{
    public class _IPDFCreactiveXEvents_PrintPageEvent
    {
        public int pageNumber;
        public int @continue;

        public _IPDFCreactiveXEvents_PrintPageEvent(int pageNumber, int @continue)
        {
            this.pageNumber = pageNumber;
            this.@continue = @continue;
        }
    }
}
