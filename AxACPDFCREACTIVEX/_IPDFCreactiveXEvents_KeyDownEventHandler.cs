/*
 * Handler signature taking the sender and a KeyDown event instance.
 */
namespace AxACPDFCREACTIVEX
{
    public delegate void _IPDFCreactiveXEvents_KeyDownEventHandler(object sender, _IPDFCreactiveXEvents_KeyDownEvent e);
}
