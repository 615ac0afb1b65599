/*
 * Handler signature taking the sender and a ProcessingProgress event instance.
 */
namespace AxACPDFCREACTIVEX
{
    public delegate void _IPDFCreactiveXEvents_ProcessingProgressEventHandler(object sender, _IPDFCreactiveXEvents_ProcessingProgressEvent e);
}
