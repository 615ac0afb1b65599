/*
 * Handler signature taking the sender and a MouseMove event instance.
 */
namespace AxACPDFCREACTIVEX
{
    public delegate void _IPDFCreactiveXEvents_MouseMoveEventHandler(object sender, _IPDFCreactiveXEvents_MouseMoveEvent e);
}
