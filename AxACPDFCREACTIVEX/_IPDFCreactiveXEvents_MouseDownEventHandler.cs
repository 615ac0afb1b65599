/*
 * Handler signature taking the sender and a MouseDown event instance.
 */
namespace AxACPDFCREACTIVEX
{
    public delegate void _IPDFCreactiveXEvents_MouseDownEventHandler(object sender, _IPDFCreactiveXEvents_MouseDownEvent e);
}
