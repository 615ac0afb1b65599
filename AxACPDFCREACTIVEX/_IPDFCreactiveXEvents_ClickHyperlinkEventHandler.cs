/*
 * Handler signature taking the sender and a ClickHyperlink event instance.
 */
namespace AxACPDFCREACTIVEX
{
    public delegate void _IPDFCreactiveXEvents_ClickHyperlinkEventHandler(object sender, _IPDFCreactiveXEvents_ClickHyperlinkEvent e);
}
