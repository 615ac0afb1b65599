/*
 * Bundles two strings and an integer continue flag for handlers; the constructor stores each
 * argument as given, with no null or range checks.
 */
namespace AxACPDFCREACTIVEX
{
    public class _IPDFCreactiveXEvents_ClickHyperlinkEvent
    {
        public string @object;
        public string hyperlink;
        public int @continue;

        public _IPDFCreactiveXEvents_ClickHyperlinkEvent(string @object, string hyperlink, int @continue)
        {
            this.@object = @object;
            this.hyperlink = hyperlink;
            this.@continue = @continue;
        }
    }
}
