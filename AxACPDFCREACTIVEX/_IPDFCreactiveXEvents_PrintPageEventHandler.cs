/*
 * Handler signature taking the sender and a PrintPage event instance.
 */
namespace AxACPDFCREACTIVEX
{
    public delegate void _IPDFCreactiveXEvents_PrintPageEventHandler(object sender, _IPDFCreactiveXEvents_PrintPageEvent e);
}
