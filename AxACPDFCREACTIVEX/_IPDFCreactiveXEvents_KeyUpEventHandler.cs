/*
 * Handler signature taking the sender and a KeyUp event instance.
 */
namespace AxACPDFCREACTIVEX
{
    public delegate void _IPDFCreactiveXEvents_KeyUpEventHandler(object sender, _IPDFCreactiveXEvents_KeyUpEvent e);
}
