/*
 * Handler signature taking the sender and a SavePage event instance.
 */
namespace AxACPDFCREACTIVEX
{
    public delegate void _IPDFCreactiveXEvents_SavePageEventHandler(object sender, _IPDFCreactiveXEvents_SavePageEvent e);
}
