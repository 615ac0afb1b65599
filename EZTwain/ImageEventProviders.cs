/*
 * Bridges COM connection-point events to .NET delegates for two event interfaces. Each provider
 * wraps a connection-point container given at construction and looks up its connection point
 * lazily, when a handler is added and none is held. Each added handler gets its own sink object
 * advised on that point, and the returned cookie is stored on the sink. Removing a handler
 * unadvises the first sink whose delegate equals it, and removing the last one releases the
 * connection point and clears the list, so a later add starts over. Add and remove both lock on
 * the provider instance.
 */
namespace EZTwain {
    internal sealed partial class _IImageEvents_EventProvider : _IImageEvents_Event, System.IDisposable {
        /// <summary>
        /// Set once by the constructor; Init queries it each time the provider goes from holding no
        /// connection point to needing one.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Sinks advised on the current connection point, in add order. It is null before the first
        /// add and after the last remove, and remove_Changed then does nothing.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null doubles as the "not initialised" flag that add_Changed checks before calling Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            System.Guid g;
            // These 16 bytes form the interface ID passed to FindConnectionPoint; Guid(byte[])
            // requires exactly 16.
            byte[] guidBytes = new byte[] {
                    181,
                    3,
                    57,
                    56,
                    230,
                    146,
                    223,
                    78,
                    143,
                    5,
                    223,
                    133,
                    146,
                    71,
                    204,
                    162};
            g = new System.Guid(guidBytes);
            // If the container does not offer this interface, the call throws and both fields stay
            // as they were, so the next add tries Init again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out connectionPoint);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(connectionPoint));
            // A fresh list is needed here because remove_Changed nulls it when the last sink goes.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        public void add_Changed(_IImageEvents_ChangedEventHandler h) {
            bool lockTaken = false;
            try {
                // Locking on the instance serialises add and remove, so Init, Advise and list
                // updates never interleave across threads.
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IImageEvents_SinkHelper spEventSink = new _IImageEvents_SinkHelper();
                int cookie = 0;
                // Advise registers the sink with the COM source and returns a cookie. If it
                // throws, nothing is added to the list.
                this.m_ConnectionPoint.Advise(spEventSink, out cookie);
                // The cookie is kept on the sink because Unadvise needs it to cancel this exact
                // subscription.
                spEventSink.m_dwCookie = cookie;
                spEventSink.m_ChangedDelegate = h;
                // Adding the same delegate twice creates two sinks, so it is called twice per
                // event and needs two removes.
                int index = this.m_aEventSinkHelpers.Add(spEventSink);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        public void remove_Changed(_IImageEvents_ChangedEventHandler h) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int sinkCount = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < sinkCount)) {
                        for (
                        ; (i < sinkCount); i = (i + 1)) {
                            _IImageEvents_SinkHelper sinkHelper = ((_IImageEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // Matching is by delegate equality. Only the first matching sink is
                            // removed per call, and an unknown handler leaves everything
                            // unchanged.
                            if (((sinkHelper.m_ChangedDelegate != null) 
                                        && sinkHelper.m_ChangedDelegate.Equals(h))) {
                                // sinkCount was read before this removal, and the loop breaks
                                // right after, so the stale count never indexes past the shrunken
                                // list.
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // sinkCount is the count before removal, so a value of 1 means the
                                // list is now empty. The connection point is then released and
                                // both fields nulled, so the next add runs Init again.
                                if ((sinkCount <= 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Only casts the argument; an object without IConnectionPointContainer throws
        /// InvalidCastException here, and no COM call happens until the first add.
        /// </summary>
        public _IImageEvents_EventProvider(object connectionPointContainerObject) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(connectionPointContainerObject));
        }
        
        public void Dispose() {
            // Runs the instance's finalization now through a reflective call to Object.Finalize,
            // which dispatches to any override, then suppresses the finalizer so the collector
            // does not run it a second time.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }

    internal sealed partial class _IImageCollectionEvents_EventProvider : _IImageCollectionEvents_Event, System.IDisposable {
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            System.Guid g;
            // A different 16-byte interface ID from the one above, so each provider attaches to
            // its own event interface.
            byte[] guidBytes = new byte[] {
                    64,
                    173,
                    117,
                    81,
                    24,
                    251,
                    243,
                    68,
                    141,
                    181,
                    7,
                    66,
                    130,
                    39,
                    113,
                    249};
            g = new System.Guid(guidBytes);
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out connectionPoint);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(connectionPoint));
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        public void add_Changed(_IImageCollectionEvents_ChangedEventHandler h) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                // One sink per handler, as above, so each subscription has its own cookie.
                _IImageCollectionEvents_SinkHelper spEventSink = new _IImageCollectionEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(spEventSink, out cookie);
                spEventSink.m_dwCookie = cookie;
                spEventSink.m_ChangedDelegate = h;
                int index = this.m_aEventSinkHelpers.Add(spEventSink);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        public void remove_Changed(_IImageCollectionEvents_ChangedEventHandler h) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int sinkCount = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < sinkCount)) {
                        for (
                        ; (i < sinkCount); i = (i + 1)) {
                            _IImageCollectionEvents_SinkHelper sinkHelper = ((_IImageCollectionEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((sinkHelper.m_ChangedDelegate != null) 
                                        && sinkHelper.m_ChangedDelegate.Equals(h))) {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Count before removal again: 1 means the last sink just went, so
                                // the point is released and Init will run on the next add.
                                if ((sinkCount <= 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        public _IImageCollectionEvents_EventProvider(object connectionPointContainerObject) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(connectionPointContainerObject));
        }
        
        public void Dispose() {
            // Same reflective finalization followed by suppression as in the first provider's
            // Dispose.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
}
