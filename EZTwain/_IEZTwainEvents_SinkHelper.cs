/*
 * Turns calls on the _IEZTwainEvents interface into delegate calls. Each interface method checks
 * its own public delegate field and, if one is set, calls it with the same arguments. If the field
 * is null, the method returns and does nothing. All fields start out null, so no handler runs
 * until another piece of code assigns one. Apart from the handlers, the class holds only one
 * integer cookie field.
 */
namespace EZTwain
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// FHidden marks the class as hidden in the type library. ClassInterfaceType.None stops COM
    /// from generating a class interface, so COM callers see only the interfaces the class
    /// implements, here _IEZTwainEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class _IEZTwainEvents_SinkHelper : _IEZTwainEvents
    {
        /// <summary>
        /// Each field holds at most one handler slot for one event. Because the fields are public,
        /// the owner of the sink sets them directly.
        /// </summary>
        public _IEZTwainEvents_EZTwainEventEventHandler m_EZTwainEventDelegate;
        public _IEZTwainEvents_ClickEventHandler m_ClickDelegate;
        public _IEZTwainEvents_ReadyStateChangeEventHandler m_ReadyStateChangeDelegate;
        public _IEZTwainEvents_ErrorEventHandler m_ErrorDelegate;
        public _IEZTwainEvents_AcquireDoneEventHandler m_AcquireDoneDelegate;
        public _IEZTwainEvents_PageCountChangedEventHandler m_PageCountChangedDelegate;
        public _IEZTwainEvents_PageIndexChangedEventHandler m_PageIndexChangedDelegate;
        public _IEZTwainEvents_ZoomChangedEventHandler m_ZoomChangedDelegate;
        public _IEZTwainEvents_ActiveImageChangedEventHandler m_ActiveImageChangedDelegate;
        public _IEZTwainEvents_LoadEventHandler m_LoadDelegate;
        public _IEZTwainEvents_RectangleSelectedEventHandler m_RectangleSelectedDelegate;
        public _IEZTwainEvents_ServerResponseEventHandler m_ServerResponseDelegate;
        public _IEZTwainEvents_UploadFinishEventHandler m_UploadFinishDelegate;
        public _IEZTwainEvents_UploadStartEventHandler m_UploadStartDelegate;
        public _IEZTwainEvents_UploadProgressEventHandler m_UploadProgressDelegate;
        public _IEZTwainEvents_UploadFileEventHandler m_UploadFileDelegate;
        /// <summary>
        /// The constructor sets this to zero. Nothing else in this class reads or changes it.
        /// </summary>
        public int m_dwCookie;

        public void EZTwainEvent()
        {
            // When no handler is assigned, the event is dropped with no error. The same pattern is
            // used in every method below.
            if (m_EZTwainEventDelegate != null)
            {
                m_EZTwainEventDelegate();
                return;
            }
        }

        public void Click()
        {
            if (m_ClickDelegate != null)
            {
                m_ClickDelegate();
                return;
            }
        }

        public void ReadyStateChange()
        {
            if (m_ReadyStateChangeDelegate != null)
            {
                m_ReadyStateChangeDelegate();
                return;
            }
        }

        /// <summary>
        /// Both description and cancelDisplay are passed by reference. Any value the handler writes
        /// to them is visible to the caller once this method returns.
        /// </summary>
        public void Error(short number, ref string description, int scode, string source, string helpFile, int helpContext, ref int cancelDisplay)
        {
            if (m_ErrorDelegate != null)
            {
                // The ref arguments are passed straight through without being copied, so the
                // handler works on the caller's own storage.
                m_ErrorDelegate(number, ref  description, scode, source, helpFile, helpContext, ref  cancelDisplay);
                return;
            }
        }

        public void AcquireDone()
        {
            if (m_AcquireDoneDelegate != null)
            {
                m_AcquireDoneDelegate();
                return;
            }
        }

        /// <summary>
        /// The count is passed on unchanged, with no range check. A value of 0 or a negative value
        /// reaches the handler as received.
        /// </summary>
        public void PageCountChanged(int pageCount)
        {
            if (m_PageCountChangedDelegate != null)
            {
                m_PageCountChangedDelegate(pageCount);
                return;
            }
        }

        public void PageIndexChanged(int pageIndex)
        {
            if (m_PageIndexChangedDelegate != null)
            {
                m_PageIndexChangedDelegate(pageIndex);
                return;
            }
        }

        public void ZoomChanged()
        {
            if (m_ZoomChangedDelegate != null)
            {
                m_ZoomChangedDelegate();
                return;
            }
        }

        public void ActiveImageChanged()
        {
            if (m_ActiveImageChangedDelegate != null)
            {
                m_ActiveImageChangedDelegate();
                return;
            }
        }

        public void Load()
        {
            if (m_LoadDelegate != null)
            {
                m_LoadDelegate();
                return;
            }
        }

        /// <summary>
        /// The four integers are passed in the same order and are not adjusted. For example, a
        /// selection reported as (10, 20, 30, 40) reaches the handler as x=10, y=20, w=30, h=40.
        /// </summary>
        public void RectangleSelected(int x, int y, int w, int h)
        {
            if (m_RectangleSelectedDelegate != null)
            {
                m_RectangleSelectedDelegate(x, y, w, h);
                return;
            }
        }

        /// <summary>
        /// The response string is passed on as it is, including null or an empty string. This class
        /// does not parse it.
        /// </summary>
        public void ServerResponse(string response)
        {
            if (m_ServerResponseDelegate != null)
            {
                m_ServerResponseDelegate(response);
                return;
            }
        }

        public void UploadFinish()
        {
            if (m_UploadFinishDelegate != null)
            {
                m_UploadFinishDelegate();
                return;
            }
        }

        public void UploadStart()
        {
            if (m_UploadStartDelegate != null)
            {
                m_UploadStartDelegate();
                return;
            }
        }

        /// <summary>
        /// Forwards the file and job percentages exactly as received.
        /// </summary>
        public void UploadProgress(int filePercent, int jobPercent)
        {
            if (m_UploadProgressDelegate != null)
            {
                m_UploadProgressDelegate(filePercent, jobPercent);
                return;
            }
        }

        /// <summary>
        /// The file name is passed on unchanged. This class does not check it against the file
        /// system.
        /// </summary>
        public void UploadFile(string fileName)
        {
            if (m_UploadFileDelegate != null)
            {
                m_UploadFileDelegate(fileName);
                return;
            }
        }

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create a sink. Callers
        /// outside the assembly can only receive one.
        /// </summary>
        internal _IEZTwainEvents_SinkHelper()
        {
            // These assignments set the same values the fields would have by default.
            m_dwCookie = 0;
            m_EZTwainEventDelegate = null;
            m_ClickDelegate = null;
            m_ReadyStateChangeDelegate = null;
            m_ErrorDelegate = null;
            m_AcquireDoneDelegate = null;
            m_PageCountChangedDelegate = null;
            m_PageIndexChangedDelegate = null;
            m_ZoomChangedDelegate = null;
            m_ActiveImageChangedDelegate = null;
            m_LoadDelegate = null;
            m_RectangleSelectedDelegate = null;
            m_ServerResponseDelegate = null;
            m_UploadFinishDelegate = null;
            m_UploadStartDelegate = null;
            m_UploadProgressDelegate = null;
            m_UploadFileDelegate = null;
        }
    }
}
