/*
 * Connects .NET event handlers to a COM connection point. Each add_ method locates the sink
 * interface's connection point on the container passed to the constructor the first time it is
 * needed. It then creates a new _IEZTwainEvents_SinkHelper, advises it, and stores the returned
 * cookie and the handler on that sink. Each remove_ method finds the first sink whose delegate
 * field for its event equals the handler, unadvises it by its cookie and drops it from the shared
 * list. When the last sink of any kind is removed, the connection point is released and both
 * fields are set to null, so the next add starts over through Init.
 */
namespace EZTwain
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Collections;

    internal sealed partial class _IEZTwainEvents_EventProvider : _IEZTwainEvents_Event, IDisposable
    {
        // Private definitions:
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds every advised sink of every event kind, in subscription order. It is null before
        /// the first add and again after the last remove, and each remove method tests for that.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Holds the connection point found by Init. A null value means Init has not run yet or the
        /// last sink was removed, and each add method tests this to decide whether to call Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        // Private implementation:
        private void Init()
        {
            // Filled by FindConnectionPoint through its out parameter.
            System.Runtime.InteropServices.ComTypes.IConnectionPoint oCP = null;
            // Interface ID of the sink interface to look up, built with the Guid(byte[])
            // constructor, which requires exactly 16 bytes.
            System.Guid IID_ISink = new Guid(new byte[] { 66, 163, 108, 22, 4, 235, 65, 68, 151, 143, 199, 218, 232, 238, 128, 190 });

            // Asks the container for that interface's connection point. Through this interop
            // interface a failing HRESULT is raised as an exception, so Init ends before either
            // field is set. The calling add method then fails without advising anything, and the
            // next add tries Init again.
            m_ConnectionPointContainer.FindConnectionPoint(ref IID_ISink, out oCP);

            // Stored only after the lookup succeeds; a non-null value here is what stops later add
            // calls from running Init again.
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)oCP;
            // A new empty list is made on every Init, replacing the null left by a teardown, so
            // sinks from an earlier cycle never mix with new ones.
            m_aEventSinkHelpers = new ArrayList();
        }

        // Public Event provider implementation:
		
        public void add_EZTwainEvent(_IEZTwainEvents_EZTwainEventEventHandler handler)
        {
            // Every add and remove method locks this same instance, so Init, Advise, Unadvise and
            // list changes made through these methods never interleave between threads.
            lock (this)
            {
                _IEZTwainEvents_SinkHelper oSink;
                int cookie;

                // The first subscription of any kind, or the first after a full teardown, looks up
                // the connection point and creates the list here.
                if (m_ConnectionPoint == null) { Init(); }

                // A new sink is made for each call, even for a handler already added, so adding
                // the same handler twice produces two sinks and two cookies.
                oSink = new _IEZTwainEvents_SinkHelper();
                cookie = 0;
                // Advise registers the sink with the COM source and returns the cookie that
                // Unadvise needs later. If Advise throws, the sink is never stored in the list.
                m_ConnectionPoint.Advise(oSink, out cookie);
                // The cookie is kept on the sink itself so the matching remove can unadvise
                // exactly this registration.
                oSink.m_dwCookie = cookie;
                // Only this one delegate field is set on the sink. Remove methods match by the
                // field for their own event, so only remove_EZTwainEvent finds this sink.
                oSink.m_EZTwainEventDelegate = handler;
                // Appending keeps subscription order, which decides which duplicate a remove finds
                // first.
                m_aEventSinkHelpers.Add(oSink);
            }
        }

        /// <summary>
        /// Undoes one add_EZTwainEvent call. A handler that was never added, or null, matches no
        /// sink, and the call returns with nothing changed.
        /// </summary>
        public void remove_EZTwainEvent(_IEZTwainEvents_EZTwainEventEventHandler handler)
        {
            lock (this)
            {
                // The list is null when nothing was ever added or after the last sink was removed,
                // and then there is nothing to unadvise.
                if (m_aEventSinkHelpers != null)
                {
                    // The count is taken before any removal. The loop breaks right after RemoveAt,
                    // so the shortened list is never indexed with this old bound.
                    int help_count = m_aEventSinkHelpers.Count;

                    for (int i = 0; i < help_count; i++)
                    {
                        _IEZTwainEvents_SinkHelper oSink;

                        oSink = (_IEZTwainEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Delegate Equals compares the target object and the method, so a new
                        // delegate built from the same method and object still matches. Sinks made
                        // for other events have this field null and are skipped.
                        if ((oSink.m_EZTwainEventDelegate != null) && (oSink.m_EZTwainEventDelegate.Equals(handler)))
                        {
                            // RemoveAt shifts the later sinks down one place, which does not
                            // matter because the loop stops right after this match.
                            m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise uses the cookie saved at add time, so the COM source stops
                            // calling this particular sink.
                            m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                            // help_count is the size before RemoveAt, so a value of 1 means the
                            // list is now empty. Example: with one Click sink and one Error sink,
                            // removing Error sees 2 and keeps the connection point; removing Click
                            // afterwards sees 1 and tears everything down.
                            if (help_count == 1)
                            {
                                // Releases the runtime callable wrapper's reference to the
                                // connection point once no sink is using it.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                // Both fields become null together, so the next add calls Init and
                                // every remove finds no list.
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Only the first match is removed, so a handler added twice needs two
                            // removes. Example: sinks at indexes 0 and 1 hold the same handler;
                            // the first remove takes index 0, and the old index 1 becomes index 0
                            // for the next remove.
                            break;
                        }
                    }
                }
            }
        }
		
        /// <summary>
        /// Subscribes a Click handler through its own sink.
        /// </summary>
        public void add_Click(_IEZTwainEvents_ClickEventHandler handler)
        {
            lock (this)
            {
                _IEZTwainEvents_SinkHelper oSink;
                int cookie;

                // The connection point is shared by all event kinds, so if any sink of another
                // kind already exists, Init is skipped and this sink is advised on the same point.
                if (m_ConnectionPoint == null) { Init(); }

                oSink = new _IEZTwainEvents_SinkHelper();
                cookie = 0;
                // The cookie starts at 0 and is overwritten by Advise through the out parameter.
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                // Only the Click field is set here; the other delegate fields of this sink stay
                // null.
                oSink.m_ClickDelegate = handler;
                m_aEventSinkHelpers.Add(oSink);
            }
        }

        /// <summary>
        /// Removes one Click subscription, the earliest one added with an equal handler.
        /// </summary>
        public void remove_Click(_IEZTwainEvents_ClickEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int help_count = m_aEventSinkHelpers.Count;

                    for (int i = 0; i < help_count; i++)
                    {
                        _IEZTwainEvents_SinkHelper oSink;

                        oSink = (_IEZTwainEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Matches only sinks whose Click field is set. A sink added for another
                        // event with the same method is not matched, because its Click field is
                        // null.
                        if ((oSink.m_ClickDelegate != null) && (oSink.m_ClickDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                            // Teardown happens only when this Click sink was the last sink of any
                            // kind, not merely the last Click sink.
                            if (help_count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the other add methods, using the ReadyStateChange field.
        /// </summary>
        public void add_ReadyStateChange(_IEZTwainEvents_ReadyStateChangeEventHandler handler)
        {
            lock (this)
            {
                _IEZTwainEvents_SinkHelper oSink;
                int cookie;

                // The null test and Init run inside the lock, so two threads adding at once cannot
                // both run Init and overwrite the list.
                if (m_ConnectionPoint == null) { Init(); }

                oSink = new _IEZTwainEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                // One handler per sink: to receive ReadyStateChange and Error from one object,
                // call both add methods, which creates two sinks.
                oSink.m_ReadyStateChangeDelegate = handler;
                m_aEventSinkHelpers.Add(oSink);
            }
        }

        /// <summary>
        /// Returns silently when no sink carries an equal ReadyStateChange handler.
        /// </summary>
        public void remove_ReadyStateChange(_IEZTwainEvents_ReadyStateChangeEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int help_count = m_aEventSinkHelpers.Count;

                    for (int i = 0; i < help_count; i++)
                    {
                        _IEZTwainEvents_SinkHelper oSink;

                        oSink = (_IEZTwainEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // The null test on the field comes first, which keeps Equals from being
                        // called on a null field.
                        if ((oSink.m_ReadyStateChangeDelegate != null) && (oSink.m_ReadyStateChangeDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise runs while the lock is still held, so no add on another
                            // thread can see the connection point in a half-removed state.
                            m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                            if (help_count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes an Error handler; each call creates one more advised sink.
        /// </summary>
        public void add_Error(_IEZTwainEvents_ErrorEventHandler handler)
        {
            lock (this)
            {
                _IEZTwainEvents_SinkHelper oSink;
                int cookie;

                // After a full teardown m_ConnectionPoint is null again, so this call runs Init
                // and gets a new list and connection point.
                if (m_ConnectionPoint == null) { Init(); }

                oSink = new _IEZTwainEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                // Stores the Error handler on the new sink after Advise has returned its cookie.
                oSink.m_ErrorDelegate = handler;
                m_aEventSinkHelpers.Add(oSink);
            }
        }

        /// <summary>
        /// Finds the Error sink to remove by delegate equality, not by position.
        /// </summary>
        public void remove_Error(_IEZTwainEvents_ErrorEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int help_count = m_aEventSinkHelpers.Count;

                    for (int i = 0; i < help_count; i++)
                    {
                        _IEZTwainEvents_SinkHelper oSink;

                        oSink = (_IEZTwainEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Example: list [Click sink, Error sink] and removing the Error handler
                        // gives help_count 2 and a match at index 1.
                        if ((oSink.m_ErrorDelegate != null) && (oSink.m_ErrorDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                            // In that example help_count is 2, so after removing index 1 the Click
                            // sink keeps the connection point alive.
                            if (help_count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
		
        /// <summary>
        /// Subscribes an AcquireDone handler through its own sink.
        /// </summary>
        public void add_AcquireDone(_IEZTwainEvents_AcquireDoneEventHandler handler)
        {
            lock (this)
            {
                _IEZTwainEvents_SinkHelper oSink;
                int cookie;

                // Init can throw here if the container lacks the connection point, and then
                // nothing is added.
                if (m_ConnectionPoint == null) { Init(); }

                oSink = new _IEZTwainEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                // A null handler is stored as is; such a sink can never be matched by
                // remove_AcquireDone because of its null test.
                oSink.m_AcquireDoneDelegate = handler;
                m_aEventSinkHelpers.Add(oSink);
            }
        }

        /// <summary>
        /// Removes one AcquireDone subscription, the earliest one added with an equal handler.
        /// </summary>
        public void remove_AcquireDone(_IEZTwainEvents_AcquireDoneEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int help_count = m_aEventSinkHelpers.Count;

                    for (int i = 0; i < help_count; i++)
                    {
                        _IEZTwainEvents_SinkHelper oSink;

                        oSink = (_IEZTwainEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Example: adding the handler twice and then calling remove once leaves
                        // one AcquireDone sink advised.
                        if ((oSink.m_AcquireDoneDelegate != null) && (oSink.m_AcquireDoneDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                            // In that example help_count is 2 on the first remove, so teardown
                            // waits for the second remove.
                            if (help_count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
		
        /// <summary>
        /// Subscribes a PageCountChanged handler, creating another entry in the shared list.
        /// </summary>
        public void add_PageCountChanged(_IEZTwainEvents_PageCountChangedEventHandler handler)
        {
            lock (this)
            {
                _IEZTwainEvents_SinkHelper oSink;
                int cookie;

                if (m_ConnectionPoint == null) { Init(); }

                oSink = new _IEZTwainEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                // The cookie was stored on the line above, so once this sink is in the list it can
                // always be unadvised.
                oSink.m_PageCountChangedDelegate = handler;
                m_aEventSinkHelpers.Add(oSink);
            }
        }

        /// <summary>
        /// Removes one PageCountChanged subscription and tears down only if it was the last sink of
        /// any kind.
        /// </summary>
        public void remove_PageCountChanged(_IEZTwainEvents_PageCountChangedEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int help_count = m_aEventSinkHelpers.Count;

                    for (int i = 0; i < help_count; i++)
                    {
                        _IEZTwainEvents_SinkHelper oSink;

                        oSink = (_IEZTwainEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Equality covers the invocation list too, so a combined delegate matches
                        // only an equal combination, not one of its parts.
                        if ((oSink.m_PageCountChangedDelegate != null) && (oSink.m_PageCountChangedDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                            // help_count was read before RemoveAt, and that is why 1 rather than 0
                            // means the list is now empty.
                            if (help_count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
		
        /// <summary>
        /// Subscribes a PageIndexChanged handler.
        /// </summary>
        public void add_PageIndexChanged(_IEZTwainEvents_PageIndexChangedEventHandler handler)
        {
            lock (this)
            {
                _IEZTwainEvents_SinkHelper oSink;
                int cookie;

                // This lazy check repeats in every add method, so whichever event is subscribed
                // first triggers Init.
                if (m_ConnectionPoint == null) { Init(); }

                oSink = new _IEZTwainEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                // Only the PageIndexChanged field is set, so only remove_PageIndexChanged can find
                // this sink.
                oSink.m_PageIndexChangedDelegate = handler;
                m_aEventSinkHelpers.Add(oSink);
            }
        }

        /// <summary>
        /// Removes one PageIndexChanged subscription.
        /// </summary>
        public void remove_PageIndexChanged(_IEZTwainEvents_PageIndexChangedEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int help_count = m_aEventSinkHelpers.Count;

                    for (int i = 0; i < help_count; i++)
                    {
                        _IEZTwainEvents_SinkHelper oSink;

                        oSink = (_IEZTwainEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // A PageIndexChanged handler equal to a PageCountChanged one does not
                        // match here, because the lookup checks only this field.
                        if ((oSink.m_PageIndexChangedDelegate != null) && (oSink.m_PageIndexChangedDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise takes the cookie recorded by add_PageIndexChanged for this
                            // sink.
                            m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                            if (help_count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
		
        /// <summary>
        /// Subscribes a ZoomChanged handler.
        /// </summary>
        public void add_ZoomChanged(_IEZTwainEvents_ZoomChangedEventHandler handler)
        {
            lock (this)
            {
                _IEZTwainEvents_SinkHelper oSink;
                int cookie;

                if (m_ConnectionPoint == null) { Init(); }

                oSink = new _IEZTwainEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                // The delegate is kept by the sink in the list, so the handler stays reachable
                // until it is removed.
                oSink.m_ZoomChangedDelegate = handler;
                m_aEventSinkHelpers.Add(oSink);
            }
        }

        /// <summary>
        /// Removes one ZoomChanged subscription.
        /// </summary>
        public void remove_ZoomChanged(_IEZTwainEvents_ZoomChangedEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int help_count = m_aEventSinkHelpers.Count;

                    for (int i = 0; i < help_count; i++)
                    {
                        _IEZTwainEvents_SinkHelper oSink;

                        oSink = (_IEZTwainEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Sinks are checked from index 0 upward, so the oldest equal ZoomChanged
                        // subscription is removed first.
                        if ((oSink.m_ZoomChangedDelegate != null) && (oSink.m_ZoomChangedDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                            if (help_count == 1)
                            {
                                // With the list already cleared, setting the connection point to
                                // null makes add_ZoomChanged or any other add call Init again.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
		
        /// <summary>
        /// Subscribes an ActiveImageChanged handler.
        /// </summary>
        public void add_ActiveImageChanged(_IEZTwainEvents_ActiveImageChangedEventHandler handler)
        {
            lock (this)
            {
                _IEZTwainEvents_SinkHelper oSink;
                int cookie;

                if (m_ConnectionPoint == null) { Init(); }

                oSink = new _IEZTwainEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                // Sets this sink's ActiveImageChanged field, so only the matching remove method
                // can find it.
                oSink.m_ActiveImageChangedDelegate = handler;
                m_aEventSinkHelpers.Add(oSink);
            }
        }

        /// <summary>
        /// Removes one ActiveImageChanged subscription.
        /// </summary>
        public void remove_ActiveImageChanged(_IEZTwainEvents_ActiveImageChangedEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int help_count = m_aEventSinkHelpers.Count;

                    for (int i = 0; i < help_count; i++)
                    {
                        _IEZTwainEvents_SinkHelper oSink;

                        oSink = (_IEZTwainEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Sinks for the other event kinds fail the null test here and are skipped.
                        if ((oSink.m_ActiveImageChangedDelegate != null) && (oSink.m_ActiveImageChangedDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                            if (help_count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                // After this, m_aEventSinkHelpers is null, and any remove called
                                // before the next add returns at the null test.
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
		
        /// <summary>
        /// Subscribes a Load handler.
        /// </summary>
        public void add_Load(_IEZTwainEvents_LoadEventHandler handler)
        {
            lock (this)
            {
                _IEZTwainEvents_SinkHelper oSink;
                int cookie;

                if (m_ConnectionPoint == null) { Init(); }

                oSink = new _IEZTwainEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                // This sink answers only to remove_Load, because only its Load field is set.
                oSink.m_LoadDelegate = handler;
                m_aEventSinkHelpers.Add(oSink);
            }
        }

        /// <summary>
        /// Removes one Load subscription.
        /// </summary>
        public void remove_Load(_IEZTwainEvents_LoadEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int help_count = m_aEventSinkHelpers.Count;

                    for (int i = 0; i < help_count; i++)
                    {
                        _IEZTwainEvents_SinkHelper oSink;

                        oSink = (_IEZTwainEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // A handler added through a different add method is never removed here,
                        // even when it is the same delegate instance.
                        if ((oSink.m_LoadDelegate != null) && (oSink.m_LoadDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                            if (help_count == 1)
                            {
                                // Teardown runs only when this Load sink was the only sink left in
                                // the list.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
		
        /// <summary>
        /// Subscribes a RectangleSelected handler.
        /// </summary>
        public void add_RectangleSelected(_IEZTwainEvents_RectangleSelectedEventHandler handler)
        {
            lock (this)
            {
                _IEZTwainEvents_SinkHelper oSink;
                int cookie;

                if (m_ConnectionPoint == null) { Init(); }

                oSink = new _IEZTwainEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                // The cookie from Advise is already on the sink when it is stored here.
                oSink.m_RectangleSelectedDelegate = handler;
                m_aEventSinkHelpers.Add(oSink);
            }
        }

        /// <summary>
        /// Removes one RectangleSelected subscription.
        /// </summary>
        public void remove_RectangleSelected(_IEZTwainEvents_RectangleSelectedEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int help_count = m_aEventSinkHelpers.Count;

                    for (int i = 0; i < help_count; i++)
                    {
                        _IEZTwainEvents_SinkHelper oSink;

                        oSink = (_IEZTwainEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // When no sink matches, the loop runs through help_count entries and exits
                        // without any change.
                        if ((oSink.m_RectangleSelectedDelegate != null) && (oSink.m_RectangleSelectedDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                            if (help_count == 1)
                            {
                                // Releases the connection point only when the list has just become
                                // empty.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
		
        /// <summary>
        /// Subscribes a ServerResponse handler.
        /// </summary>
        public void add_ServerResponse(_IEZTwainEvents_ServerResponseEventHandler handler)
        {
            lock (this)
            {
                _IEZTwainEvents_SinkHelper oSink;
                int cookie;

                if (m_ConnectionPoint == null) { Init(); }

                oSink = new _IEZTwainEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                // Each ServerResponse subscription owns a separate sink and cookie in the shared
                // list.
                oSink.m_ServerResponseDelegate = handler;
                m_aEventSinkHelpers.Add(oSink);
            }
        }

        /// <summary>
        /// Removes one ServerResponse subscription.
        /// </summary>
        public void remove_ServerResponse(_IEZTwainEvents_ServerResponseEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int help_count = m_aEventSinkHelpers.Count;

                    for (int i = 0; i < help_count; i++)
                    {
                        _IEZTwainEvents_SinkHelper oSink;

                        oSink = (_IEZTwainEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Example: with a single ServerResponse sink at index 0, help_count is 1,
                        // so removing it also releases the connection point.
                        if ((oSink.m_ServerResponseDelegate != null) && (oSink.m_ServerResponseDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                            if (help_count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                // Nulling both fields completes the teardown started by
                                // ReleaseComObject above.
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
		
        /// <summary>
        /// Subscribes an UploadFinish handler.
        /// </summary>
        public void add_UploadFinish(_IEZTwainEvents_UploadFinishEventHandler handler)
        {
            lock (this)
            {
                _IEZTwainEvents_SinkHelper oSink;
                int cookie;

                if (m_ConnectionPoint == null) { Init(); }

                oSink = new _IEZTwainEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                // Only the UploadFinish field is set, so only remove_UploadFinish can find this
                // sink.
                oSink.m_UploadFinishDelegate = handler;
                m_aEventSinkHelpers.Add(oSink);
            }
        }

        /// <summary>
        /// Removes one UploadFinish subscription.
        /// </summary>
        public void remove_UploadFinish(_IEZTwainEvents_UploadFinishEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int help_count = m_aEventSinkHelpers.Count;

                    for (int i = 0; i < help_count; i++)
                    {
                        _IEZTwainEvents_SinkHelper oSink;

                        oSink = (_IEZTwainEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // The oldest equal UploadFinish entry is matched first because the loop
                        // starts at index 0.
                        if ((oSink.m_UploadFinishDelegate != null) && (oSink.m_UploadFinishDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                            if (help_count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                // After this teardown, the next add of any event runs Init again
                                // and makes a new list.
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
		
        /// <summary>
        /// Subscribes an UploadStart handler.
        /// </summary>
        public void add_UploadStart(_IEZTwainEvents_UploadStartEventHandler handler)
        {
            lock (this)
            {
                _IEZTwainEvents_SinkHelper oSink;
                int cookie;

                if (m_ConnectionPoint == null) { Init(); }

                oSink = new _IEZTwainEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                // Setting only the UploadStart field lets remove_UploadStart find this sink later.
                oSink.m_UploadStartDelegate = handler;
                m_aEventSinkHelpers.Add(oSink);
            }
        }

        /// <summary>
        /// Removes one UploadStart subscription.
        /// </summary>
        public void remove_UploadStart(_IEZTwainEvents_UploadStartEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int help_count = m_aEventSinkHelpers.Count;

                    for (int i = 0; i < help_count; i++)
                    {
                        _IEZTwainEvents_SinkHelper oSink;

                        oSink = (_IEZTwainEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // The null test on the field skips sinks of other event kinds before
                        // Equals is called.
                        if ((oSink.m_UploadStartDelegate != null) && (oSink.m_UploadStartDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                            if (help_count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                // The cleared list makes the remove methods return at their null
                                // test until the next add.
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
		
        /// <summary>
        /// Subscribes an UploadProgress handler.
        /// </summary>
        public void add_UploadProgress(_IEZTwainEvents_UploadProgressEventHandler handler)
        {
            lock (this)
            {
                _IEZTwainEvents_SinkHelper oSink;
                int cookie;

                if (m_ConnectionPoint == null) { Init(); }

                oSink = new _IEZTwainEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                // Set after Advise, together with the cookie, before the sink goes into the list.
                oSink.m_UploadProgressDelegate = handler;
                m_aEventSinkHelpers.Add(oSink);
            }
        }

        /// <summary>
        /// Removes one UploadProgress subscription.
        /// </summary>
        public void remove_UploadProgress(_IEZTwainEvents_UploadProgressEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int help_count = m_aEventSinkHelpers.Count;

                    for (int i = 0; i < help_count; i++)
                    {
                        _IEZTwainEvents_SinkHelper oSink;

                        oSink = (_IEZTwainEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Matching uses delegate equality, so a new delegate built from the same
                        // method and object still finds this sink.
                        if ((oSink.m_UploadProgressDelegate != null) && (oSink.m_UploadProgressDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise happens while the lock is still held, after the sink has
                            // left the list.
                            m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                            if (help_count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
		
        /// <summary>
        /// Subscribes an UploadFile handler.
        /// </summary>
        public void add_UploadFile(_IEZTwainEvents_UploadFileEventHandler handler)
        {
            lock (this)
            {
                _IEZTwainEvents_SinkHelper oSink;
                int cookie;

                if (m_ConnectionPoint == null) { Init(); }

                oSink = new _IEZTwainEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                // Only this sink's UploadFile field is set.
                oSink.m_UploadFileDelegate = handler;
                m_aEventSinkHelpers.Add(oSink);
            }
        }

        /// <summary>
        /// Removes one UploadFile subscription.
        /// </summary>
        public void remove_UploadFile(_IEZTwainEvents_UploadFileEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int help_count = m_aEventSinkHelpers.Count;

                    for (int i = 0; i < help_count; i++)
                    {
                        _IEZTwainEvents_SinkHelper oSink;

                        oSink = (_IEZTwainEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Only the first equal UploadFile sink is removed, because the loop breaks
                        // after a match.
                        if ((oSink.m_UploadFileDelegate != null) && (oSink.m_UploadFileDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                            if (help_count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                // The fields return to their state before any add, so this
                                // provider can start subscribing again from scratch.
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
		
        /// <summary>
        /// Only the container is stored here; nothing is looked up until the first add calls Init.
        /// The cast throws InvalidCastException for an object that does not implement
        /// IConnectionPointContainer.
        /// </summary>
        public _IEZTwainEvents_EventProvider(object container) { m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container; }

        // IDisposable Members implementation:
        public void Dispose()
        {
            // Looks up Object.Finalize by reflection and invokes it on this instance.
            // MethodInfo.Invoke dispatches virtually, so an override of Finalize on this type is
            // the one that runs.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            // Tells the runtime not to run this object's finalizer again later.
            GC.SuppressFinalize(this);
        }
    }
}
