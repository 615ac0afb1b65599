/*
 * Handler signature taking the sender and a MouseRightButtonDown event instance.
 */
namespace AxACPDFCREACTIVEX
{
    public delegate void _IPDFCreactiveXEvents_MouseRightButtonDownEventHandler(object sender, _IPDFCreactiveXEvents_MouseRightButtonDownEvent e);
}
