/*
 * Holds a single integer continue flag as a public, writable field.
 */
namespace AxACPDFCREACTIVEX
{
    public class _IPDFCreactiveXEvents_ContextSensitiveMenuEvent
    {
        public int @continue;

        public _IPDFCreactiveXEvents_ContextSensitiveMenuEvent(int @continue)
        {
            this.@continue = @continue;
        }
    }
}
