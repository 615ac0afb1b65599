/*
 * Handler signature taking the sender and a ContextSensitiveMenu2 event instance.
 */
namespace AxACPDFCREACTIVEX
{
    public delegate void _IPDFCreactiveXEvents_ContextSensitiveMenu2EventHandler(object sender, _IPDFCreactiveXEvents_ContextSensitiveMenu2Event e);
}
