/*
 * Handler signature taking the sender and a LoadPage event instance.
 */
namespace AxACPDFCREACTIVEX
{
    public delegate void _IPDFCreactiveXEvents_LoadPageEventHandler(object sender, _IPDFCreactiveXEvents_LoadPageEvent e);
}
