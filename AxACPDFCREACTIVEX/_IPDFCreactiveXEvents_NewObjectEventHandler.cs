/*
 * Handler signature taking the sender and a NewObject event instance.
 */
namespace AxACPDFCREACTIVEX
{
    public delegate void _IPDFCreactiveXEvents_NewObjectEventHandler(object sender, _IPDFCreactiveXEvents_NewObjectEvent e);
}
