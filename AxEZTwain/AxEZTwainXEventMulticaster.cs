/*
 * Forwards each event of the EZTwain COM event interface to an AxEZTwainX wrapper, so handlers
 * attach to the wrapper. Every callback builds an EventArgs, either a plain one or a typed one
 * holding the callback's arguments, and passes it with the parent as sender to the matching Raise
 * method. Error alone copies handler changes back to the COM caller.
 */
namespace AxEZTwain
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary> 
	///    Provides a managed event handler to the original COM control.
	///    In your code, you add event handlers to the AxControl and not to 
	///    the original COM control. 
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class AxEZTwainXEventMulticaster: EZTwain._IEZTwainEvents
	{
		
		/// <summary>
		/// Receives every forwarded event and is reported as its sender; the constructor stores it
		/// without a check, so a null parent makes each callback throw NullReferenceException.
		/// </summary>
		private AxEZTwainX parent;
		
		public AxEZTwainXEventMulticaster(AxEZTwainX parent)
		{
			this.parent = parent;
		}
		

		/// <summary>
		/// Callbacks without arguments, like this one, each pass a new empty EventArgs.
		/// </summary>
		public virtual void EZTwainEvent()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnEZTwainEvent(parent, e);
		}

		public virtual void Click()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnClickEvent(parent, e);
		}

		public virtual void ReadyStateChange()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnReadyStateChange(parent, e);
		}

		public virtual void Error(short number, ref string description, int scode, string source, string helpFile, int helpContext, ref int cancelDisplay)
		{
			// The args object receives copies of description and cancelDisplay, so handler changes
			// would be lost without the write-back below.
			_IEZTwainEvents_ErrorEvent e = new _IEZTwainEvents_ErrorEvent(number, description, scode, source, helpFile, helpContext, cancelDisplay);
			parent.RaiseOnError(parent, e);
			// Assigning through the ref parameters returns an edited description and cancelDisplay
			// flag to the COM caller after all handlers have run.
			description = e.description;
			cancelDisplay = e.cancelDisplay;
		}

		public virtual void AcquireDone()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnAcquireDone(parent, e);
		}

		public virtual void PageCountChanged(int nPages)
		{
			// The page count is passed on unchanged, with no range check.
			_IEZTwainEvents_PageCountChangedEvent e = new _IEZTwainEvents_PageCountChangedEvent(nPages);
			parent.RaiseOnPageCountChanged(parent, e);
		}

		public virtual void PageIndexChanged(int n)
		{
			_IEZTwainEvents_PageIndexChangedEvent e = new _IEZTwainEvents_PageIndexChangedEvent(n);
			parent.RaiseOnPageIndexChanged(parent, e);
		}

		public virtual void ZoomChanged()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnZoomChanged(parent, e);
		}

		public virtual void ActiveImageChanged()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnActiveImageChanged(parent, e);
		}

		public virtual void Load()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnLoad(parent, e);
		}

		public virtual void RectangleSelected(int x, int y, int w, int h)
		{
			// The selection is forwarded in the order received: x, y, width, height.
			_IEZTwainEvents_RectangleSelectedEvent e = new _IEZTwainEvents_RectangleSelectedEvent(x, y, w, h);
			parent.RaiseOnRectangleSelected(parent, e);
		}

		public virtual void ServerResponse(string response)
		{
			_IEZTwainEvents_ServerResponseEvent e = new _IEZTwainEvents_ServerResponseEvent(response);
			parent.RaiseOnServerResponse(parent, e);
		}

		public virtual void UploadFinish()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnUploadFinish(parent, e);
		}

		public virtual void UploadStart()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnUploadStart(parent, e);
		}

		public virtual void UploadProgress(int filePercent, int jobPercent)
		{
			// Both percentages are forwarded as received, with no clamping to any range.
			_IEZTwainEvents_UploadProgressEvent e = new _IEZTwainEvents_UploadProgressEvent(filePercent, jobPercent);
			parent.RaiseOnUploadProgress(parent, e);
		}

		public virtual void UploadFile(string filename)
		{
			_IEZTwainEvents_UploadFileEvent e = new _IEZTwainEvents_UploadFileEvent(filename);
			parent.RaiseOnUploadFile(parent, e);
		}
	}
}
