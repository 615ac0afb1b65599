/*
 * Holds a page number and an integer continue flag, both public and writable.
 */
namespace AxACPDFCREACTIVEX
{
    public class _IPDFCreactiveXEvents_SavePageEvent
    {
        public int pageNumber;
        public int @continue;

        public _IPDFCreactiveXEvents_SavePageEvent(int pageNumber, int @continue)
        {
            this.pageNumber = pageNumber;
            this.@continue = @continue;
        }
    }
}
