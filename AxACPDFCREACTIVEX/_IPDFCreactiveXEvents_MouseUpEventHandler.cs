/*
 * Handler signature taking the sender and a MouseUp event instance.
 */
namespace AxACPDFCREACTIVEX
{
    public delegate void _IPDFCreactiveXEvents_MouseUpEventHandler(object sender, _IPDFCreactiveXEvents_MouseUpEvent e);
}
