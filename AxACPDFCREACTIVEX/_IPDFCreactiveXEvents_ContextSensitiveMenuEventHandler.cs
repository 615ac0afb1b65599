/*
 * Handler signature taking the sender and a ContextSensitiveMenu event instance.
 */
namespace AxACPDFCREACTIVEX
{
    public delegate void _IPDFCreactiveXEvents_ContextSensitiveMenuEventHandler(object sender, _IPDFCreactiveXEvents_ContextSensitiveMenuEvent e);
}
