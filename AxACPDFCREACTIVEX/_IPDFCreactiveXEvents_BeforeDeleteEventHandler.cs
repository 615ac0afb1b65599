/*
 * Handler signature taking the sender and a BeforeDelete event instance.
 */
namespace AxACPDFCREACTIVEX
{
    public delegate void _IPDFCreactiveXEvents_BeforeDeleteEventHandler(object sender, _IPDFCreactiveXEvents_BeforeDeleteEvent e);
}
