// Stand-in for the PDF control's type library: the types that the event classes and delegates of
// AxACPDFCREACTIVEX/ (004) name and nothing defines. The stand-in control raises none of these events.
namespace ACPDFCREACTIVEX
{
    /// <summary>An object on a PDF page.</summary>
    public interface acObject
    {
    }
}

namespace AxACPDFCREACTIVEX
{
    public class _IPDFCreactiveXEvents_ContextSensitiveMenu2Event
    {
    }

    public class _IPDFCreactiveXEvents_MouseDownEvent
    {
    }

    public class _IPDFCreactiveXEvents_MouseRightButtonDownEvent
    {
    }

    public class _IPDFCreactiveXEvents_ProcessingProgressEvent
    {
    }
}
