/*
 * Holds one integer continue flag, which stays writable after construction.
 */
namespace AxACPDFCREACTIVEX
{
    public class _IPDFCreactiveXEvents_BeforeDeleteEvent
    {
        public int @continue;

        public _IPDFCreactiveXEvents_BeforeDeleteEvent(int @continue)
        {
            this.@continue = @continue;
        }
    }
}
