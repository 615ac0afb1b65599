/*
 * Handler signature taking the sender and an ActivateObject event instance.
 */
namespace AxACPDFCREACTIVEX
{
    public delegate void _IPDFCreactiveXEvents_ActivateObjectEventHandler(object sender, _IPDFCreactiveXEvents_ActivateObjectEvent e);
}
