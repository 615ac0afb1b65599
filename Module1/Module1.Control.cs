/*
 * Works on a text control by reading and writing its raw memory at fixed byte offsets: an embedded
 * document at 12, option bits at 1876, state flags at 1880, a notifier at 1884, an owner handle at
 * 1888 and a window handle at 4. The larger routines (limit updates, mode and source changes, edit
 * lock, activation, creation, teardown) combine these fields with document helpers. They report
 * failures through FlagError on the notifier and mostly return whether something changed, so
 * callers can decide whether to notify or redraw. A nearest-span search walks a span array with a
 * 52-byte stride. The remaining members are one-line accessors and bit setters or testers over the
 * flag words of documents, items, lists, layouts, lines and control state.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Recomputes the two horizontal extents from the alignment word at offset 28. Each extent
    /// holds a compared value at offset 0 and a bound at offset 4. Bounds are written whatever the
    /// outcome, but true is returned only when either offset-0 value differs from the new leading
    /// or trailing value. An alignment outside both case groups leaves the bounds alone and sets
    /// both values to zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool UpdateHorizontalLimits(Ui.Control* control)
    {
        int leading = 0;
        int trailing = 0;
        bool changed = false;
        byte* fields = (byte*)control;
        uint alignment = (uint)(*(int*)(fields + 28));
        switch (alignment)
        {
            case 1u:
            case 2u:
            case 128u:
                *(int*)((byte*)LeadingExtent(control) + 4) = *(int*)(fields + 40);
                // Leading is field 40 minus field 504 and may go negative; trailing is leading
                // clamped at zero. Example: 100 and 30 give leading 70, trailing 70 and a trailing
                // bound of field1928 + field512 - 70. With 20 and 30, leading is -10 and trailing
                // is 0.
                leading = *(int*)(fields + 40) - *(int*)(fields + 504);
                trailing = leading > 0 ? leading : 0;
                *(int*)((byte*)TrailingExtent(control) + 4) = *(int*)(fields + 1928) + *(int*)(fields + 512) - trailing;
                break;
            case 4u:
            case 8u:
            case 32768u:
                *(int*)((byte*)TrailingExtent(control) + 4) = *(int*)(fields + 40);
                // Works from the trailing side: trailing is field1928 + field512 - field40, and
                // leading is that value capped at field1928. Example: 200, 50 and 100 give
                // trailing 150 and leading 150. With field40 = 10, trailing is 240 and leading is
                // capped at 200, so the leading bound becomes 200 + field504.
                trailing = *(int*)(fields + 1928) + *(int*)(fields + 512) - *(int*)(fields + 40);
                leading = trailing < *(int*)(fields + 1928) ? trailing : *(int*)(fields + 1928);
                *(int*)((byte*)LeadingExtent(control) + 4) = leading + *(int*)(fields + 504);
                break;
        }

        // Only the offset-0 values decide the return value, so a call that moves only the bounds
        // reports no change.
        if (*(int*)LeadingExtent(control) != leading || *(int*)TrailingExtent(control) != trailing)
        {
            *(int*)LeadingExtent(control) = leading;
            *(int*)TrailingExtent(control) = trailing;
            changed = true;
        }

        return changed;
    }

    /// <summary>
    /// Applies a mode to the embedded document. On success the horizontal limits are recomputed and
    /// their changed result is discarded; on failure an error is flagged on the notifier and
    /// nothing else is touched.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ApplyDocumentMode(Ui.Control* control, int mode)
    {
        bool applied = ApplyMode((Core.Document*)((byte*)control + 12), mode);
        if (applied)
        {
            UpdateHorizontalLimits(control);
        }
        else
        {
            FlagError((Ui.Control.Notifier*)((byte*)control + 1884));
        }

        return applied;
    }

    /// <summary>
    /// Does nothing and returns false unless the options report enabled. The wrapped option selects
    /// which pair of fields supplies the extent bounds and the height added to the top value from
    /// offset 1904.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool UpdateVerticalLimits(Ui.Control* control)
    {
        bool changed = false;
        byte* fields = (byte*)control;
        Ui.Options* options = (Ui.Options*)(fields + 1876);
        if (IsEnabled(options))
        {
            int top = *(int*)(fields + 1904);
            int bottom = top;
            if (IsWrapped(options))
            {
                *(int*)((byte*)TopExtent(control) + 4) = *(int*)(fields + 112);
                *(int*)((byte*)BottomExtent(control) + 4) = *(int*)(fields + 120);
                // Example: top 10, field88 = 50 and field80 = 20 give a bottom of 40.
                bottom = bottom + (*(int*)(fields + 88) - *(int*)(fields + 80));
            }
            else
            {
                *(int*)((byte*)TopExtent(control) + 4) = *(int*)(fields + 116);
                *(int*)((byte*)BottomExtent(control) + 4) = *(int*)(fields + 124);
                bottom = bottom + (*(int*)(fields + 92) - *(int*)(fields + 84));
            }

            if (*(int*)TopExtent(control) != top || *(int*)BottomExtent(control) != bottom)
            {
                *(int*)TopExtent(control) = top;
                *(int*)BottomExtent(control) = bottom;
                changed = true;
            }

            // Runs after the values are stored, so a call whose top and bottom did not move still
            // returns true if either extent needed normalizing.
            if (!IsNormalized(TopExtent(control)) || !IsNormalized(BottomExtent(control)))
            {
                Normalize(TopExtent(control));
                Normalize(BottomExtent(control));
                changed = true;
            }
        }

        return changed;
    }

    /// <summary>
    /// Attaches a text source to the embedded document and refreshes with the given draw context
    /// only when that succeeds; a failed attach flags an error and skips the refresh.
    /// </summary>
    internal static unsafe void LoadSource(Ui.Control* control, DrawContext* context, TextSource* source)
    {
        if (AttachSource((Core.Document*)((byte*)control + 12), source))
        {
            Refresh(control, context);
        }
        else
        {
            FlagError((Ui.Control.Notifier*)((byte*)control + 1884));
        }
    }

    /// <summary>
    /// Recomputes the edit lock only while the control is not active and its options are enabled;
    /// otherwise it returns false and sends nothing. The control is unlocked only when it is not
    /// read-only, supports editing and its document has content.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool UpdateEditLock(Ui.Control* control, [MarshalAs(UnmanagedType.U1)] bool notify)
    {
        bool changed = false;
        byte* fields = (byte*)control;
        Ui.Options* options = (Ui.Options*)(fields + 1876);
        if (!IsActive((Ui.Control.StateFlags*)(fields + 1880)) && IsEnabled(options))
        {
            bool wasLocked = GetEditLock(control);
            // Short-circuit order means Supports and HasContent are not called for a read-only
            // control.
            bool editable = !IsReadOnly(options)
                && Supports(control, Ui.Feature.Kind.Editing)
                && HasContent((Core.Document*)(fields + 12));
            bool locked = !editable;
            SetEditLock(control, locked);
            if (locked != wasLocked)
            {
                changed = true;
            }
        }

        // Notification 257 goes out only for a real lock transition and only when the caller asks
        // for it.
        if (changed && notify)
        {
            SendNotification(control, 257u);
        }

        return changed;
    }

    /// <summary>
    /// Returns the 1-based index of the matching visible span, or 0 when none matches. Spans are 52
    /// bytes each, with start at 0, a leading extent at 4, a trailing extent at 8 and flags at 48.
    /// The scan stops at the first span that lies wholly beyond the position, so it finds the
    /// nearest span only when spans are ordered by ascending start.
    /// </summary>
    internal static unsafe uint FindNearestSpan(Ui.Control* control, Ui.Span* spans, uint count, int position, int maxDistance, Ui.Span* result, Ui.HitInfo* hit)
    {
        uint found = 0u;
        if (count != 0u)
        {
            if (hit != null)
            {
                // When hit info is given, its stored distance replaces the maxDistance argument.
                maxDistance = *(int*)((byte*)hit + 8);
            }

            // The increment lets a span exactly maxDistance away still qualify, because each test
            // is strict less-than. An input of -1 becomes 0 and selects exact-start matching
            // instead.
            maxDistance = maxDistance + 1;
            if (maxDistance != 0)
            {
                for (uint i = 0u; i < count; i++)
                {
                    byte* span = (byte*)spans + (int)(i * 52u);
                    if (IsHidden((Ui.Span.Flags*)(span + 48)))
                    {
                        continue;
                    }

                    int start = *(int*)span;
                    int edge = start - *(int*)(span + 4);
                    // The position lies before this span's leading edge. This span may beat the
                    // best gap so far, and no later span can be closer, so the loop ends.
                    if (position < edge)
                    {
                        int distance = edge - position;
                        if (distance < maxDistance)
                        {
                            maxDistance = distance;
                            found = i + 1u;
                        }

                        break;
                    }

                    edge = start + *(int*)(span + 8);
                    // A position inside the span, edges included, is distance 0 and ends the
                    // search.
                    if (position <= edge)
                    {
                        maxDistance = 0;
                        found = i + 1u;
                        break;
                    }

                    // Example: span A at start 10 with extents 2 and 5 covers 8..15, and span B at
                    // start 30 with extents 3 and 4 covers 27..34. For position 20 with
                    // maxDistance 10 (11 after the increment), A gives gap 5 and found 1. B's edge
                    // distance of 7 is not below 5, so the loop breaks and found stays 1.
                    int gap = position - edge;
                    if (gap < maxDistance)
                    {
                        maxDistance = gap;
                        found = i + 1u;
                        if (maxDistance == 0)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                // Exact mode: the first visible span whose start equals the position wins, and the
                // reported distance stays 0.
                for (uint i = 0u; i < count; i++)
                {
                    byte* span = (byte*)spans + (int)(i * 52u);
                    if (IsHidden((Ui.Span.Flags*)(span + 48)))
                    {
                        continue;
                    }

                    if (*(int*)span == position)
                    {
                        found = i + 1u;
                        break;
                    }
                }
            }
        }

        if (found != 0u)
        {
            // Converts the 1-based index back to the span's address.
            Ui.Span* match = (Ui.Span*)((byte*)spans + (int)(found * 52u) - 52);
            if (result != null)
            {
                CopySpan(result, match);
            }

            // Hit info receives the winning distance, the 1-based index and the position's offset
            // from the span start; for the example above that is 5, 1 and 10.
            if (hit != null)
            {
                *(int*)((byte*)hit + 8) = maxDistance;
                *(int*)((byte*)hit + 4) = (int)found;
                *(int*)((byte*)hit + 12) = position - *(int*)match;
            }
        }

        return found;
    }

    /// <summary>
    /// Copies the twelve leading ints (48 bytes) word by word, then the flags at offset 48 through
    /// CopyFlags, matching the 52-byte span stride used by FindNearestSpan.
    /// </summary>
    internal static unsafe Ui.Span* CopySpan(Ui.Span* destination, Ui.Span* source)
    {
        int* target = (int*)destination;
        int* origin = (int*)source;
        for (int k = 0; k < 12; k++)
        {
            target[k] = origin[k];
        }

        CopyFlags((Ui.Span.Flags*)((byte*)destination + 48), (Ui.Span.Flags*)((byte*)source + 48));
        return destination;
    }

    /// <summary>
    /// Unlike LoadSource, sets the source without checking for failure, then resets the layout with
    /// false.
    /// </summary>
    internal static unsafe void ReplaceSource(Ui.Control* control, TextSource* source)
    {
        SetSource((Core.Document*)((byte*)control + 12), source);
        ResetLayout(control, false);
    }

    /// <summary>
    /// Returns the embedded document's state. A failed state on an inactive control also ends
    /// editing and flags an error, and this happens again on every call while the state stays
    /// failed.
    /// </summary>
    internal static unsafe Core.Document.State GetLoadState(Ui.Control* control)
    {
        Core.Document.State state = GetState((Core.Document*)((byte*)control + 12));
        if (state == Core.Document.State.Failed && !IsActive((Ui.Control.StateFlags*)((byte*)control + 1880)))
        {
            EndEdit(control, null);
            FlagError((Ui.Control.Notifier*)((byte*)control + 1884));
        }

        return state;
    }

    /// <summary>
    /// Forwards the query to the owner handle stored at offset 1888 only while that handle is
    /// non-zero and valid. An invalid handle is zeroed, so later calls fail on the zero test
    /// without asking the system again. The output is left untouched when the query is not
    /// forwarded.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool QueryOwner(Ui.Control* control, uint message, uint parameter, int value, int* output)
    {
        bool handled;
        int owner = *(int*)((byte*)control + 1888);
        if (owner != 0 && IsHandleValid(owner) != 0)
        {
            handled = QueryHandle(owner, message, parameter, value, output);
        }
        else
        {
            *(int*)((byte*)control + 1888) = 0;
            handled = false;
        }

        return handled;
    }

    /// <summary>
    /// Creates the underlying element, treating the control pointer itself as the element. Only
    /// after success does it start the notifier when needed and set the compact flag for documents
    /// that have content and fewer than 1400 lines, so 1399 lines sets it and 1400 does not.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateControl(Ui.Control* control, CreateParams* parameters)
    {
        bool created = CreateElement((Core.Element*)control, parameters, false);
        if (created)
        {
            if (NeedsNotifier(control))
            {
                StartNotifier((Ui.Control.Notifier*)((byte*)control + 1884));
            }

            Core.Document* document = (Core.Document*)((byte*)control + 12);
            if (HasContent(document) && GetLineCount(document) < 1400u)
            {
                SetCompact((Ui.Control.StateFlags*)((byte*)control + 1880));
            }
        }

        return created;
    }

    /// <summary>
    /// Activating a control without content only ends editing and returns early. The active flag is
    /// not set and the caret update at the end is skipped. Deactivating ends editing and stops the
    /// notifier only when there is content, but always clears the active flag.
    /// </summary>
    internal static unsafe void Activate(Ui.Control* control, int active)
    {
        bool hasContent = HasContent((Core.Document*)((byte*)control + 12));
        Ui.Control.StateFlags* flags = (Ui.Control.StateFlags*)((byte*)control + 1880);
        if (active != 0)
        {
            if (!hasContent)
            {
                EndEdit(control, null);
                return;
            }

            SetActive(flags);
        }
        else
        {
            if (hasContent)
            {
                EndEdit(control, null);
                StopNotifier((Ui.Control.Notifier*)((byte*)control + 1884));
            }

            ClearActive(flags);
        }

        UpdateCaret(control, false);
    }

    /// <summary>
    /// A control without content is always treated as deactivated. Activation also re-enables the
    /// window at offset 4 if it is disabled. Deactivation commits the edit before clearing the
    /// active flag, then ends editing only when there is content.
    /// </summary>
    internal static unsafe void SetActivation(Ui.Control* control, int active)
    {
        bool hasContent = HasContent((Core.Document*)((byte*)control + 12));
        Ui.Control.StateFlags* flags = (Ui.Control.StateFlags*)((byte*)control + 1880);
        bool wasActive = IsActive(flags);
        if (!hasContent)
        {
            active = 0;
        }

        if (active != 0)
        {
            SetActive(flags);
            if (IsWindowEnabled(*(int*)((byte*)control + 4)) == 0)
            {
                EnableWindow(*(int*)((byte*)control + 4), 1);
            }
        }
        else
        {
            CommitEdit(control);
            ClearActive(flags);
            if (hasContent)
            {
                EndEdit(control, null);
            }
        }

        UpdateCaret(control, false);
        // Notification 385 is sent only when the active flag actually flipped, compared against
        // its value on entry.
        if (wasActive != IsActive(flags))
        {
            SendNotification(control, 385u);
        }

        // A locked state suppresses the redraw but not the caret update or the notification above.
        if (!IsLocked(flags))
        {
            Redraw(control);
        }
    }

    /// <summary>
    /// Builds a style from the window handle and metrics 1 and 4, stores it in the cache at offset
    /// 3120, and returns the cached copy rather than the value just created.
    /// </summary>
    internal static unsafe Style* RefreshStyle(Ui.Control* control)
    {
        Util.StyleCache* cache = (Util.StyleCache*)((byte*)control + 3120);
        StoreStyle(cache, CreateStyle(*(int*)((byte*)control + 4), GetMetric(control, 1u), GetMetric(control, 4u)));
        return GetStyle(cache);
    }

    /// <summary>
    /// Expects an array of at least five entries. Only indexes 1 and 4 are compared with the
    /// current metrics, and any difference triggers a full recalculation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CheckMetrics(Ui.Control* control, uint* metrics)
    {
        bool changed = false;
        if (metrics[1] != GetMetric(control, 1u) || metrics[4] != GetMetric(control, 4u))
        {
            RecalculateMetrics(control);
            changed = true;
        }

        return changed;
    }

    /// <summary>
    /// Always releases the control, and frees its memory only when bit 1 of options is set. In that
    /// case the returned pointer must not be dereferenced.
    /// </summary>
    internal static unsafe void* Destroy(Ui.Control* control, uint options)
    {
        ReleaseControl(control);
        if ((options & 1u) != 0u)
        {
            FreeMemory((void*)control);
        }

        return (void*)control;
    }

    /// <summary>
    /// NullObject yields null, which casts to 0, so a handle counts as assigned whenever its first
    /// int is non-zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsAssigned(Util.Handle* handle)
    {
        return *(int*)handle != (int)NullObject();
    }

    internal static unsafe NativeObject* NullObject()
    {
        return null;
    }

    internal static unsafe uint GetLimit(Core.Document* document)
    {
        return (uint)(*(int*)((byte*)document + 432));
    }

    /// <summary>
    /// Unlike GetLimit, passes the raw value at offset 460 through Translate before returning it.
    /// </summary>
    internal static unsafe uint GetEffectiveLimit(Core.Document* document)
    {
        return Translate(document, (uint)(*(int*)((byte*)document + 460)));
    }

    /// <summary>
    /// Bits 256 (insert) and 512 (delete) at offset 316 block the operation when set, so a clear
    /// bit means allowed.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CanInsert(Core.Document* document)
    {
        return (*(int*)((byte*)document + 316) & 256) == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CanDelete(Core.Document* document)
    {
        return (*(int*)((byte*)document + 316) & 512) == 0;
    }

    /// <summary>
    /// -33 is ~32, so only the modified bit tested by IsModified is cleared.
    /// </summary>
    internal static unsafe void ClearModified(Core.Flags* flags)
    {
        *(int*)flags = *(int*)flags & -33;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsModified(Core.Flags* flags)
    {
        return (*(int*)flags & 32) != 0;
    }

    /// <summary>
    /// 36 is 32 | 4: this sets the modified bit plus bit 4, and ClearModified later removes only
    /// bit 32.
    /// </summary>
    internal static unsafe void MarkModified(Core.Flags* flags)
    {
        *(int*)flags = *(int*)flags | 36;
    }

    /// <summary>
    /// Identical in effect to MarkModified.
    /// </summary>
    internal static unsafe void Touch(Core.Flags* flags)
    {
        MarkModified(flags);
    }

    /// <summary>
    /// GetKeyState reports a key as down through the high-order bit of its result, which the 32768
    /// mask tests.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsControlKeyDown()
    {
        return (GetKeyState(17) & 32768) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsShiftKeyDown()
    {
        return (GetKeyState(16) & 32768) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsMultiLine(Ui.Options* options)
    {
        return (*(int*)options & 16) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool WantsReturn(Ui.Options* options)
    {
        return (*(int*)options & 8192) != 0;
    }

    /// <summary>
    /// Mask 524304 is 524288 | 16, so this is true only when bit 524288 is set and the multi-line
    /// bit 16 is clear. For example, options equal to 524304 mask to 524304, not 524288, and give
    /// false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsAutoScrollOnly(Ui.Options* options)
    {
        return MatchesFlags(options, 524304u, 524288u);
    }

    /// <summary>
    /// Tests that the masked bits equal the value exactly, so a value with bits outside the mask
    /// can never match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MatchesFlags(Ui.Options* options, uint mask, uint value)
    {
        return (*(int*)options & (int)mask) == (int)value;
    }

    /// <summary>
    /// Sets the border word to 4; AssignBorder instead copies any caller value.
    /// </summary>
    internal static unsafe void ResetBorder(Ui.Border* border)
    {
        *(int*)border = 4;
    }

    internal static unsafe Ui.Border* AssignBorder(Ui.Border* border, uint* value)
    {
        *(int*)border = *(int*)value;
        return border;
    }

    /// <summary>
    /// Panels and labels keep their border at offset 12, frames at offset 16.
    /// </summary>
    internal static unsafe void ClearBorder(Ui.Panel* panel)
    {
        ClearBorder((Ui.Border*)((byte*)panel + 12));
    }

    internal static unsafe void ResetBorder(Ui.Panel* panel)
    {
        ResetBorder((Ui.Border*)((byte*)panel + 12));
    }

    internal static unsafe void ResetBorder(Ui.Label* label)
    {
        ResetBorder((Ui.Border*)((byte*)label + 12));
    }

    /// <summary>
    /// Item flag bit 2 marks selection; Deselect clears it with -3, which is ~2.
    /// </summary>
    internal static unsafe void Select(Ui.Item.Flags* flags)
    {
        *(int*)flags = *(int*)flags | 2;
    }

    internal static unsafe void Deselect(Ui.Item.Flags* flags)
    {
        *(int*)flags = *(int*)flags & -3;
    }

    internal static unsafe void Select(Ui.Item* item)
    {
        Select((Ui.Item.Flags*)((byte*)item + 8));
    }

    internal static unsafe void Deselect(Ui.Item* item)
    {
        Deselect((Ui.Item.Flags*)((byte*)item + 8));
    }

    /// <summary>
    /// Item list layout: count at 8, lock depth at 16, current index at 20.
    /// </summary>
    internal static unsafe uint GetCount(Ui.ItemList* list)
    {
        return (uint)(*(int*)((byte*)list + 8));
    }

    internal static unsafe uint GetLockCount(Ui.ItemList* list)
    {
        return (uint)(*(int*)((byte*)list + 16));
    }

    /// <summary>
    /// Decrements stop at zero, so extra Unlock calls leave the depth at 0; Lock increments without
    /// any limit.
    /// </summary>
    internal static unsafe void Unlock(Ui.ItemList* list)
    {
        if (*(int*)((byte*)list + 16) != 0)
        {
            *(int*)((byte*)list + 16) = *(int*)((byte*)list + 16) - 1;
        }
    }

    internal static unsafe void Lock(Ui.ItemList* list)
    {
        *(int*)((byte*)list + 16) = *(int*)((byte*)list + 16) + 1;
    }

    internal static unsafe int GetCurrent(Ui.ItemList* list)
    {
        return *(int*)((byte*)list + 20);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSelected(Ui.Span.Flags* flags)
    {
        return (*(int*)flags & 2) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHighlighted(Ui.Span.Flags* flags)
    {
        return (*(int*)flags & 4) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLinked(Ui.Span.Flags* flags)
    {
        return (*(int*)flags & 8) != 0;
    }

    internal static unsafe int GetSpanEnd(Ui.Span* span)
    {
        return *(int*)span + *(int*)((byte*)span + 8);
    }

    internal static unsafe uint GetStart(Ui.Range* range)
    {
        return (uint)(*(int*)((byte*)range + 4));
    }

    internal static unsafe int GetLength(Ui.Range* range)
    {
        return *(int*)((byte*)range + 12);
    }

    /// <summary>
    /// The list-box overloads treat the list box as starting with an item list, so the same offsets
    /// apply.
    /// </summary>
    internal static unsafe uint GetCount(Ui.ListBox* listBox)
    {
        return GetCount((Ui.ItemList*)listBox);
    }

    internal static unsafe uint GetLockCount(Ui.ListBox* listBox)
    {
        return GetLockCount((Ui.ItemList*)listBox);
    }

    internal static unsafe void Unlock(Ui.ListBox* listBox)
    {
        Unlock((Ui.ItemList*)listBox);
    }

    internal static unsafe void Lock(Ui.ListBox* listBox)
    {
        Lock((Ui.ItemList*)listBox);
    }

    internal static unsafe int GetCurrent(Ui.ListBox* listBox)
    {
        return GetCurrent((Ui.ItemList*)listBox);
    }

    /// <summary>
    /// The list box's range sits at offset 28, with its start at 4 and its length at 12 inside it.
    /// </summary>
    internal static unsafe uint GetRangeStart(Ui.ListBox* listBox)
    {
        return GetStart((Ui.Range*)((byte*)listBox + 28));
    }

    internal static unsafe int GetRangeLength(Ui.ListBox* listBox)
    {
        return GetLength((Ui.Range*)((byte*)listBox + 28));
    }

    internal static unsafe void ClearBorder(Ui.Frame* frame)
    {
        ClearBorder((Ui.Border*)((byte*)frame + 16));
    }

    internal static unsafe void ResetBorder(Ui.Frame* frame)
    {
        ResetBorder((Ui.Border*)((byte*)frame + 16));
    }

    /// <summary>
    /// Scroll info keeps the position at 16 and the offset at 20.
    /// </summary>
    internal static unsafe int GetPosition(Ui.ScrollInfo* scroll)
    {
        return *(int*)((byte*)scroll + 16);
    }

    internal static unsafe int GetOffset(Ui.ScrollInfo* scroll)
    {
        return *(int*)((byte*)scroll + 20);
    }

    internal static unsafe void SetOffset(Ui.ScrollInfo* scroll, int offset)
    {
        *(int*)((byte*)scroll + 20) = offset;
    }

    /// <summary>
    /// Layout flag bits are 1, 2 (measured, cleared with -3), 4 (arranged, cleared with -5) and 8
    /// (invalid).
    /// </summary>
    internal static unsafe void ClearMeasured(Ui.Layout.Flags* flags)
    {
        *(int*)flags = *(int*)flags & -3;
    }

    internal static unsafe void ClearArranged(Ui.Layout.Flags* flags)
    {
        *(int*)flags = *(int*)flags & -5;
    }

    internal static unsafe void MarkInvalid(Ui.Layout.Flags* flags)
    {
        *(int*)flags = *(int*)flags | 8;
    }

    /// <summary>
    /// -8 is ~7, so bits 1, 2 and 4 are cleared together while the invalid bit 8 survives.
    /// </summary>
    internal static unsafe void ClearLayoutState(Ui.Layout.Flags* flags)
    {
        *(int*)flags = *(int*)flags & -8;
    }

    internal static unsafe void ClearFlags(Ui.Layout.Flags* flags, uint mask)
    {
        *(int*)flags = *(int*)flags & ~(int)mask;
    }

    /// <summary>
    /// Layout dimensions are read at byte offsets 105, 129 and 197 of the layout.
    /// </summary>
    internal static unsafe int GetWidth(Ui.Layout* layout)
    {
        return *(int*)((byte*)layout + 105);
    }

    internal static unsafe int GetHeight(Ui.Layout* layout)
    {
        return *(int*)((byte*)layout + 129);
    }

    internal static unsafe int GetIndent(Ui.Layout* layout)
    {
        return *(int*)((byte*)layout + 197);
    }

    /// <summary>
    /// The update counter at offset 267 nests: each BeginUpdate adds one, and EndUpdate subtracts
    /// one but never goes below zero.
    /// </summary>
    internal static unsafe void BeginUpdate(Ui.Layout* layout)
    {
        *(int*)((byte*)layout + 267) = *(int*)((byte*)layout + 267) + 1;
    }

    internal static unsafe void EndUpdate(Ui.Layout* layout)
    {
        if (*(int*)((byte*)layout + 267) != 0)
        {
            *(int*)((byte*)layout + 267) = *(int*)((byte*)layout + 267) - 1;
        }
    }

    /// <summary>
    /// Line flag bits: 1 measured, 2 visible, 4 wrapped, 8 styled, 16 folded, 32 trimmed, 64
    /// selected.
    /// </summary>
    internal static unsafe void MarkMeasured(Ui.Line.Flags* flags)
    {
        *(int*)flags = *(int*)flags | 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsMeasured(Ui.Line.Flags* flags)
    {
        return (*(int*)flags & 1) != 0;
    }

    internal static unsafe void MarkVisible(Ui.Line.Flags* flags)
    {
        *(int*)flags = *(int*)flags | 2;
    }

    internal static unsafe void ClearVisible(Ui.Line.Flags* flags)
    {
        *(int*)flags = *(int*)flags & -3;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsVisible(Ui.Line.Flags* flags)
    {
        return (*(int*)flags & 2) != 0;
    }

    internal static unsafe void MarkWrapped(Ui.Line.Flags* flags)
    {
        *(int*)flags = *(int*)flags | 4;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsWrapped(Ui.Line.Flags* flags)
    {
        return (*(int*)flags & 4) != 0;
    }

    internal static unsafe void MarkStyled(Ui.Line.Flags* flags)
    {
        *(int*)flags = *(int*)flags | 8;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsStyled(Ui.Line.Flags* flags)
    {
        return (*(int*)flags & 8) != 0;
    }

    internal static unsafe void MarkFolded(Ui.Line.Flags* flags)
    {
        *(int*)flags = *(int*)flags | 16;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsFolded(Ui.Line.Flags* flags)
    {
        return (*(int*)flags & 16) != 0;
    }

    internal static unsafe void MarkTrimmed(Ui.Line.Flags* flags)
    {
        *(int*)flags = *(int*)flags | 32;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsTrimmed(Ui.Line.Flags* flags)
    {
        return (*(int*)flags & 32) != 0;
    }

    internal static unsafe void MarkSelected(Ui.Line.Flags* flags)
    {
        *(int*)flags = *(int*)flags | 64;
    }

    internal static unsafe void ClearSelected(Ui.Line.Flags* flags)
    {
        *(int*)flags = *(int*)flags & -65;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSelected(Ui.Line.Flags* flags)
    {
        return (*(int*)flags & 64) != 0;
    }

    /// <summary>
    /// 3 is 1 | 2, setting the measured and visible bits in one step.
    /// </summary>
    internal static unsafe void MarkMeasuredVisible(Ui.Line.Flags* flags)
    {
        *(int*)flags = *(int*)flags | 3;
    }

    /// <summary>
    /// Zeroes the four ints at offsets 56 through 68 of the line.
    /// </summary>
    internal static unsafe void ClearBounds(Ui.Line* line)
    {
        *(int*)((byte*)line + 56) = 0;
        *(int*)((byte*)line + 60) = 0;
        *(int*)((byte*)line + 64) = 0;
        *(int*)((byte*)line + 68) = 0;
    }

    internal static unsafe void ResetLine(Ui.Line* line)
    {
        InitializeLine(line);
    }

    /// <summary>
    /// Returns the masked bit itself, so the result is 0 or 1024, never 1.
    /// </summary>
    internal static unsafe uint GetPendingScroll(Ui.Control.StateFlags* flags)
    {
        return (uint)(*(int*)flags & 1024);
    }

    internal static unsafe void MarkPainted(Ui.Control.StateFlags* flags)
    {
        *(int*)flags = *(int*)flags | 4096;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCapturing(Ui.Control.StateFlags* flags)
    {
        return (*(int*)flags & 16384) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDragging(Ui.Control.StateFlags* flags)
    {
        return (*(int*)flags & 32768) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsComposing(Ui.Control.StateFlags* flags)
    {
        return (*(int*)flags & 262144) != 0;
    }

    /// <summary>
    /// -6145 is ~6144, where 6144 = 4096 | 2048, so both scroll-mode bits are cleared.
    /// </summary>
    internal static unsafe void ClearScrollMode(Ui.Control.StateFlags* flags)
    {
        *(int*)flags = *(int*)flags & -6145;
    }

    internal static unsafe void SetHorizontalScrollMode(Ui.Control.StateFlags* flags)
    {
        SetMasked(flags, 6144u, 2048u);
    }

    internal static unsafe Ui.Control.StateFlags* AssignFlags(Ui.Control.StateFlags* flags, uint value)
    {
        *(int*)flags = (int)value;
        return flags;
    }

    internal static unsafe void MergeFlags(Ui.Control.StateFlags* flags, Ui.Control.StateFlags* other)
    {
        *(int*)flags = *(int*)flags | *(int*)other;
    }

    /// <summary>
    /// Clears the masked bits and then ORs in the value. Example: flags 6144 with mask 6144 and
    /// value 2048 become 2048. Value bits outside the mask are still set.
    /// </summary>
    internal static unsafe void SetMasked(Ui.Control.StateFlags* flags, uint mask, uint value)
    {
        *(int*)flags = *(int*)flags & ~(int)mask | (int)value;
    }

    /// <summary>
    /// The measured bit of the layout flags at offset 2363 is cleared before Paint runs, so the
    /// paint pass sees the layout as unmeasured.
    /// </summary>
    internal static unsafe void Repaint(Ui.Control* control, DrawContext* context)
    {
        ClearMeasured((Ui.Layout.Flags*)((byte*)control + 2363));
        Paint(control, context, false, 0);
    }
}
