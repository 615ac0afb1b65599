/*
 * Handler signature taking the sender and an ObjectTextChange event instance.
 */
namespace AxACPDFCREACTIVEX
{
    public delegate void _IPDFCreactiveXEvents_ObjectTextChangeEventHandler(object sender, _IPDFCreactiveXEvents_ObjectTextChangeEvent e);
}
