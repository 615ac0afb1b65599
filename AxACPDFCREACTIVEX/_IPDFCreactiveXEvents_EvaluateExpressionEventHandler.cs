/*
 * Handler signature taking the sender and an EvaluateExpression event instance.
 */
namespace AxACPDFCREACTIVEX
{
    public delegate void _IPDFCreactiveXEvents_EvaluateExpressionEventHandler(object sender, _IPDFCreactiveXEvents_EvaluateExpressionEvent e);
}
