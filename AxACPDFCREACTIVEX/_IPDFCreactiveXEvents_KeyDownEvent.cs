/*
 * Packages a key code, an lParam value and an integer continue flag, storing each constructor
 * argument unchanged.
 */
namespace AxACPDFCREACTIVEX
{
    public class _IPDFCreactiveXEvents_KeyDownEvent
    {
        public int key;
        public int lParam;
        public int @continue;

        public _IPDFCreactiveXEvents_KeyDownEvent(int key, int lParam, int @continue)
        {
            this.key = key;
            this.lParam = lParam;
            this.@continue = @continue;
        }
    }
}
