/*
 * Reads and writes the fields of a ruler view kept in unmanaged memory, reaching each field
 * through FieldAt at a fixed byte offset. Mouse input goes through InitializeHitPoint, which fills
 * a hit point from x and y, and then into HitTest, which turns that point into a result kind.
 * During a drag, UpdateTrackingPosition snaps the position with SnapToGrid, clamps it with
 * ClampPosition and repaints the old and new marker spots. SnapToGrid depends on the numerator and
 * denominator that ComputeScale stores, so ComputeScale must run first. EndTracking and
 * FinishTracking clear the shared tracking mode, and SetTab and RemoveTab edit a table of 14
 * three-byte tab entries in place.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Byte offsets of fields inside the view. FieldAt reads four bytes at each offset, so all of
    /// these offsets must change together if the layout changes.
    /// </summary>
    private const int RulerViewIdOffset = 4;
    private const int RulerWindowOffset = 12;
    private const int RulerAlignmentOffset = 28;
    private const int RulerFixedOffset = 216;
    private const int RulerZoomOffset = 440;
    private const int RulerMaxXOffset = 1288;
    private const int RulerMaxYOffset = 1292;
    private const int RulerCanvasOffset = 1432;
    private const int RulerSettingsOffset = 1876;
    private const int RulerFlagsOffset = 1880;
    private const int RulerNotifyOffset = 1884;
    private const int RulerOriginOffset = 1892;
    private const int RulerIndentOffset = 1904;
    private const int RulerTextWidthOffset = 1916;
    private const int RulerMaxPositionOffset = 1920;
    private const int RulerLeftMarginOffset = 1944;
    private const int RulerRightMarginOffset = 1952;
    private const int RulerLimitOffset = 2072;
    private const int RulerTabOriginOffset = 2088;
    private const int RulerTabsOffset = 2092;
    private const int RulerMarkersOffset = 2124;
    private const int RulerStylesOffset = 2363;
    private const int RulerUnitBaseOffset = 2380;
    private const int RulerUnitCustomOffset = 2384;
    private const int RulerResolutionOffset = 2388;
    private const int RulerUnitModeOffset = 2404;
    private const int RulerStepOffset = 2408;
    private const int RulerFractionOffset = 2412;
    private const int RulerPrecisionOffset = 2416;
    private const int RulerScaleNumeratorOffset = 2420;
    private const int RulerScaleDenominatorOffset = 2424;
    private const int RulerTrackingModeOffset = 2432;
    private const int RulerSideOffset = 2436;
    private const int RulerMinOffset = 2464;
    private const int RulerMaxOffset = 2468;
    private const int RulerTrackerOffset = 2492;
    private const int RulerTrackerStateOffset = 2512;
    /// <summary>
    /// Three entries of RulerEntrySize bytes each start here and end at 2552, which is before
    /// RulerMarkerWidthOffset.
    /// </summary>
    private const int RulerEntriesOffset = 2516;
    private const int RulerEntrySize = 12;
    private const int RulerMarkerWidthOffset = 2588;
    private const int RulerMousePositionOffset = 2628;
    private const int RulerMouseOriginOffset = 2636;
    private const int RulerMarkerPositionOffset = 2640;

    /// <summary>
    /// Offsets inside an item. Clear passes 328 to ᜀ, which is the same number as ItemOwnerOffset.
    /// </summary>
    private const int ItemActiveOffset = 320;
    private const int ItemOwnerOffset = 328;

    /// <summary>
    /// Resource ids passed to auk in EndTracking. The result for SizeWestEastCursor is compared
    /// with qm(), and the result for ArrowCursor is passed to ᜀ.
    /// </summary>
    private const int SizeWestEastCursor = 32644;
    private const int ArrowCursor = 32512;

    /// <summary>
    /// SnapToGrid checks these modes. StepInsideMode moves a result that is zero or too large by
    /// one step instead of clamping it. MarkerTrackingMode, like modes 11 to 17, lets values go
    /// past the maximum.
    /// </summary>
    private const ᜉ.ឍ.ᜀ StepInsideMode = (ᜉ.ឍ.ᜀ)1;
    private const ᜉ.ឍ.ᜀ MarkerTrackingMode = (ᜉ.ឍ.ᜀ)6;

    /// <summary>
    /// Kind codes that the two Construct overloads pass to the shared ᜀ initializer.
    /// </summary>
    private const ᜉ.ណ.ᜁ PrimaryItemKind = 0;
    private const ᜉ.ណ.ᜁ SecondaryItemKind = (ᜉ.ណ.ᜁ)1;

    /// <summary>
    /// Edge codes passed to ᜂ when both edges of a marker with a width are repainted.
    /// </summary>
    private const ᜉ.bc.ᜀ LeadingEdge = 0;
    private const ᜉ.bc.ᜀ TrailingEdge = (ᜉ.bc.ᜀ)1;

    /// <summary>
    /// Returns a writable reference to the 32-bit int at target plus offset bytes, so callers can
    /// both read and assign through it. Nothing checks bounds, so the offset must lie inside the
    /// structure.
    /// </summary>
    private static unsafe ref int FieldAt(void* target, int offset)
    {
        return ref *(int*)((byte*)target + offset);
    }

    /// <summary>
    /// The mode is stored as a plain int. EndTracking and FinishTracking treat zero as "not
    /// tracking".
    /// </summary>
    internal static unsafe void SetTrackingMode(ᜉ.ឋ* view, ᜉ.ឍ.ᜀ mode)
    {
        FieldAt(view, RulerTrackingModeOffset) = (int)mode;
    }

    internal static unsafe void ResetTrackingMode(ᜉ.ឋ* view)
    {
        SetTrackingMode(view, default(ᜉ.ឍ.ᜀ));
    }

    /// <summary>
    /// Limits position to the range from the min field to the max field, both ends included, and
    /// passes the result to ᜂ before returning it. Example with min 10 and max 200: 5 gives 10, 250
    /// gives 200 and 150 stays 150.
    /// </summary>
    internal static unsafe int ClampPosition(ᜉ.ឋ* view, int position)
    {
        int clamped;
        if (position <= FieldAt(view, RulerMinOffset))
        {
            clamped = FieldAt(view, RulerMinOffset);
        }
        else
        {
            int bounded;
            if (position >= FieldAt(view, RulerMaxOffset))
            {
                bounded = FieldAt(view, RulerMaxOffset);
            }
            else
            {
                bounded = position;
            }
            // Max makes the minimum win when the max field is below the min field. With min 50 and
            // max 20, the value 60 is first bounded to 20 and then raised to 50.
            clamped = System.Math.Max(bounded, FieldAt(view, RulerMinOffset));
        }
        int result = clamped;
        ᜂ(view, result, false);
        return result;
    }

    /// <summary>
    /// Passes the styles block to ᜂ first, then calls ᜃ with dc and a false flag.
    /// </summary>
    internal static unsafe void RefreshPrimary(ᜉ.ឋ* view, c* dc)
    {
        ᜂ((ᜉ.ង.ᜀ*)((byte*)view + RulerStylesOffset));
        ᜃ(view, dc, false, 0);
    }

    /// <summary>
    /// Turns position into an offset from ᜀ(tabs) and hands it to ᜂ. Example: ᜀ(tabs) 100 and
    /// position 250 give 150. HitTest treats a return value of 14 as no tab found.
    /// </summary>
    internal static unsafe uint MoveFromStart(ᜉ.ង* tabs, int position, int origin, [MarshalAs(UnmanagedType.U1)] bool redraw)
    {
        return ᜂ(tabs, position - ᜀ(tabs), origin, redraw);
    }

    /// <summary>
    /// Measures backwards from ᜁ(tabs). Example: ᜁ(tabs) 500 and position 420 give 80.
    /// </summary>
    internal static unsafe uint MoveFromEnd(ᜉ.ង* tabs, int position, int origin, [MarshalAs(UnmanagedType.U1)] bool redraw)
    {
        return ᜂ(tabs, ᜁ(tabs) - position, origin, redraw);
    }

    /// <summary>
    /// The view overloads take the origin from the view's tab origin field.
    /// </summary>
    internal static unsafe uint MoveFromStart(ᜉ.ឋ* view, ᜉ.ង* tabs, int position, [MarshalAs(UnmanagedType.U1)] bool redraw)
    {
        return MoveFromStart(tabs, position, FieldAt(view, RulerTabOriginOffset), redraw);
    }

    internal static unsafe uint MoveFromEnd(ᜉ.ឋ* view, ᜉ.ង* tabs, int position, [MarshalAs(UnmanagedType.U1)] bool redraw)
    {
        return MoveFromEnd(tabs, position, FieldAt(view, RulerTabOriginOffset), redraw);
    }

    /// <summary>
    /// Same order as RefreshPrimary, but uses the ᜄ calls.
    /// </summary>
    internal static unsafe void RefreshSecondary(ᜉ.ឋ* view, c* dc)
    {
        ᜄ((ᜉ.ង.ᜀ*)((byte*)view + RulerStylesOffset));
        ᜄ(view, dc, false, 0);
    }

    /// <summary>
    /// Entry n sits at RulerEntriesOffset plus n × 12, so the three getters return slots 0, 1 and
    /// 2.
    /// </summary>
    internal static unsafe ᜉ.bb* GetFirstEntry(ᜉ.ឋ* view)
    {
        return (ᜉ.bb*)((byte*)view + RulerEntriesOffset + RulerEntrySize * 0);
    }

    internal static unsafe ᜉ.bb* GetSecondEntry(ᜉ.ឋ* view)
    {
        return (ᜉ.bb*)((byte*)view + RulerEntriesOffset + RulerEntrySize * 1);
    }

    internal static unsafe ᜉ.bb* GetThirdEntry(ᜉ.ឋ* view)
    {
        return (ᜉ.bb*)((byte*)view + RulerEntriesOffset + RulerEntrySize * 2);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CheckFlags(ᜉ.ឋ* view)
    {
        // Passes the view and the address of its flags field to ur and returns ur's answer.
        return ur((ᜅ.y*)view, (uint*)((byte*)view + RulerFlagsOffset));
    }

    internal static unsafe void Release(ᜉ.ណ* item)
    {
        // Does nothing when the int at ItemActiveOffset is zero.
        if (FieldAt(item, ItemActiveOffset) != 0)
        {
            // The int owner field is passed to ᜀ before Reset runs Clear on the item.
            ᜀ(FieldAt(item, ItemOwnerOffset), item);
            Reset(item);
        }
    }

    internal static unsafe void Clear(ᜉ.ណ* item)
    {
        ᜀ((void*)item, 0, 328u);
    }

    internal static unsafe void Reset(ᜉ.ណ* item)
    {
        Clear(item);
    }

    internal static unsafe void Destroy(ᜉ.ណ* item)
    {
    }

    /// <summary>
    /// Sets up the ᜉ.ba member at byte 16 with afl and returns the same pointer, so the call can be
    /// chained.
    /// </summary>
    internal static unsafe ᜉ.ត* Construct(ᜉ.ត* item)
    {
        afl((ᜉ.ba*)((byte*)item + 16));
        return item;
    }

    /// <summary>
    /// Calls the shared ᜀ initializer with PrimaryItemKind, false as its first flag and the
    /// caller's flag as its second.
    /// </summary>
    internal static unsafe ᜉ.ថ* Construct(ᜉ.ថ* item, ᜉ.ឋ* view, c* dc, [MarshalAs(UnmanagedType.U1)] bool flag)
    {
        ᜀ((ᜉ.ណ*)item, view, dc, PrimaryItemKind, false, flag);
        return item;
    }

    /// <summary>
    /// The derived item is treated as a ᜉ.ណ, with the same cast that Construct uses.
    /// </summary>
    internal static unsafe void Destroy(ᜉ.ថ* item)
    {
        Destroy((ᜉ.ណ*)item);
    }

    /// <summary>
    /// Same as the primary constructor, but with SecondaryItemKind and both flags taken from the
    /// caller.
    /// </summary>
    internal static unsafe ᜉ.ទ* Construct(ᜉ.ទ* item, ᜉ.ឋ* view, c* dc, [MarshalAs(UnmanagedType.U1)] bool firstFlag, [MarshalAs(UnmanagedType.U1)] bool secondFlag)
    {
        ᜀ((ᜉ.ណ*)item, view, dc, SecondaryItemKind, firstFlag, secondFlag);
        return item;
    }

    internal static unsafe void Destroy(ᜉ.ទ* item)
    {
        Destroy((ᜉ.ណ*)item);
    }

    /// <summary>
    /// Returns false and leaves point untouched when the window check tj fails or when context does
    /// not match the view id. Because of short-circuiting, the context check runs only after tj
    /// passes. On success the raw x and y are stored at offsets 0 and 4, and ᜍ(settings) decides
    /// which axis gets clamped and converted.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool InitializeHitPoint(ᜉ.ឋ* view, ᜉ.ឈ* point, ᜉ.ឌ* context, int x, int y)
    {
        bool success = true;
        if (!tj((ᜅ.t*)((byte*)view + RulerWindowOffset)) || !ᜀ(context, FieldAt(view, RulerViewIdOffset)))
        {
            success = false;
        }
        else
        {
            FieldAt(point, 0) = x;
            FieldAt(point, 4) = y;
            ᜊ((ᜅ.y*)view);
            // In the x branch, offset 8 gets x clamped to the range 0 to RulerMaxXOffset, and
            // offset 12 gets the raw y.
            if (ᜍ((ᜉ.az*)((byte*)view + RulerSettingsOffset)))
            {
                // Example with a max of 800: x −5 gives 0, x 900 gives 800 and x 300 stays 300.
                int positiveX;
                if (FieldAt(point, 0) > 0)
                {
                    positiveX = FieldAt(point, 0);
                }
                else
                {
                    positiveX = 0;
                }
                int clampedX;
                if (FieldAt(view, RulerMaxXOffset) < positiveX)
                {
                    clampedX = FieldAt(view, RulerMaxXOffset);
                }
                else
                {
                    int nonNegativeX;
                    if (FieldAt(point, 0) > 0)
                    {
                        nonNegativeX = FieldAt(point, 0);
                    }
                    else
                    {
                        nonNegativeX = 0;
                    }
                    clampedX = nonNegativeX;
                }
                FieldAt(point, 8) = clampedX;
                FieldAt(point, 12) = FieldAt(point, 4);
                // Context first receives the zoom field. Then the pair at offset 8 is passed with
                // count 1, and whatever offset 8 holds after that call is read back.
                ᜀ(context, (uint)FieldAt(view, RulerZoomOffset), true);
                ᜀ(context, (ᝋ*)((byte*)point + 8), 1);
                FieldAt(point, 24) = FieldAt(point, 8);
                // Example: value 340 and origin 40 store 300 at offsets 16 and 28. HitTest reads
                // offset 16 for tab tests and offset 28 for marker tests.
                int relativeX = FieldAt(point, 24) - FieldAt(view, RulerOriginOffset);
                FieldAt(point, 16) = relativeX;
                FieldAt(point, 28) = relativeX;
                FieldAt(point, 20) = FieldAt(point, 12);
            }
            else
            {
                // The y branch mirrors the x branch. y is clamped to RulerMaxYOffset, and offsets
                // 20 and 28 get the y value relative to the origin, while offset 16 gets x.
                int positiveY;
                if (FieldAt(point, 4) > 0)
                {
                    positiveY = FieldAt(point, 4);
                }
                else
                {
                    positiveY = 0;
                }
                int clampedY;
                if (FieldAt(view, RulerMaxYOffset) < positiveY)
                {
                    clampedY = FieldAt(view, RulerMaxYOffset);
                }
                else
                {
                    int nonNegativeY;
                    if (FieldAt(point, 4) > 0)
                    {
                        nonNegativeY = FieldAt(point, 4);
                    }
                    else
                    {
                        nonNegativeY = 0;
                    }
                    clampedY = nonNegativeY;
                }
                FieldAt(point, 12) = clampedY;
                FieldAt(point, 8) = FieldAt(point, 0);
                ᜀ(context, (uint)FieldAt(view, RulerZoomOffset), true);
                ᜀ(context, (ᝋ*)((byte*)point + 8), 1);
                FieldAt(point, 24) = FieldAt(point, 12);
                int relativeY = FieldAt(point, 24) - FieldAt(view, RulerOriginOffset);
                FieldAt(point, 20) = relativeY;
                FieldAt(point, 28) = relativeY;
                FieldAt(point, 16) = FieldAt(point, 8);
            }
        }
        return success;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EndTracking(ᜉ.ឋ* view)
    {
        bool ended = false;
        if (FieldAt(view, RulerTrackingModeOffset) != 0)
        {
            bool handled = ᜀ((ᜅ.y*)view);
            // The cursor is compared only when ᜀ(view) returned false and the mode is 11 to 17. If
            // the current cursor equals the size cursor, the arrow cursor is restored.
            if (!handled && FieldAt(view, RulerTrackingModeOffset) >= 11 && FieldAt(view, RulerTrackingModeOffset) <= 17 && (void*)qm() == (void*)auk(0, SizeWestEastCursor))
            {
                ᜀ(auk(0, ArrowCursor));
            }
            ᜆ(view);
            FinishTracking(view);
            ended = true;
        }
        return ended;
    }

    /// <summary>
    /// Does nothing when the mode is already zero, so a second call after EndTracking has no
    /// effect.
    /// </summary>
    internal static unsafe void FinishTracking(ᜉ.ឋ* view)
    {
        if (FieldAt(view, RulerTrackingModeOffset) != 0)
        {
            // The mode is saved before it is reset because the switch below still needs it.
            ᜉ.ឍ.ᜀ previousMode = (ᜉ.ឍ.ᜀ)FieldAt(view, RulerTrackingModeOffset);
            ResetTrackingMode(view);
            ani(view);
            uu((ᜇ.z*)((byte*)view + RulerCanvasOffset), px());
            na((ᜉ.ឋ.ᜀ*)((byte*)view + RulerFlagsOffset));
            ᜀ((ᜉ.ង.ᜀ*)((byte*)view + RulerStylesOffset), 15u);
            // Modes 10, 14 and 17 notify through ᜀ, mode 11 sends no notice, and every other mode,
            // including 12, 13, 15 and 16, uses ᜐ.
            switch ((int)previousMode)
            {
            case 10:
            case 14:
            case 17:
                ᜀ((ᜉ.ឋ.ᜁ*)((byte*)view + RulerNotifyOffset));
                break;
            case 11:
                break;
            default:
                ᜐ((ᜉ.ឋ.ᜁ*)((byte*)view + RulerNotifyOffset));
                break;
            }
        }
    }

    /// <summary>
    /// Tries ᜁ first. Only if that misses does it probe markers, tabs, indents and finally the
    /// marker and ᜑ fallbacks. In result, offset 0 holds the kind, 8 the tab origin, 12 the indent
    /// distance and 16 the tab index.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HitTest(ᜉ.ឋ* view, ᜉ.ជ* result, ᜉ.ឈ* point)
    {
        ᜉ.az* settings = (ᜉ.az*)((byte*)view + RulerSettingsOffset);
        ᜉ.ង* tabs = (ᜉ.ង*)((byte*)view + RulerTabsOffset);
        ᜉ.គ* markers = (ᜉ.គ*)((byte*)view + RulerMarkersOffset);
        bool hit;
        bool handled = false;
        hit = false;
        hit = ᜁ(view, result, point);
        if (!hit)
        {
            // Filled in before any probe because the ᜑ branch below tests offset 8.
            FieldAt(result, 8) = FieldAt(view, RulerTabOriginOffset);
            if (ᜎ(settings))
            {
                // In marker mode only the marker probe on point offset 28 can hit.
                if (ᜉ(settings) && ᜀ(view, markers, FieldAt(point, 28), 0, result) != 0u)
                {
                    hit = true;
                }
            }
            else
            {
                bool tabHit = false;
                if (ajy((ᜉ.ឋ.ᜀ*)((byte*)view + RulerFlagsOffset)))
                {
                    // A tab counts as hit only when the probe returns nonzero and also writes a
                    // nonzero kind.
                    tabHit = ᜀ(view, (ᜉ.ឃ*)((byte*)view + RulerTabsOffset), FieldAt(point, 16), 0, 0, result) != 0u && FieldAt(result, 0) != 0;
                    if (!tabHit)
                    {
                        handled = true;
                    }
                }
                if (tabHit)
                {
                    hit = true;
                }
                else if (FieldAt(point, 16) >= amm(markers))
                {
                    // Defaults for points at or past amm(markers): kind 1 and tab index 14, where
                    // 14 means no tab.
                    FieldAt(result, 0) = 1;
                    FieldAt(result, 16) = 14;
                    bool indentHit = false;
                    if (ᜄ(settings))
                    {
                        // Indent testing needs mt(settings), a y beyond the limit field and an x
                        // past ᜀ(tabs).
                        if (mt(settings) && FieldAt(point, 4) > FieldAt(view, RulerLimitOffset) && FieldAt(point, 16) > ᜀ(tabs))
                        {
                            FieldAt(result, 16) = (int)MoveFromStart(view, tabs, FieldAt(point, 16), true);
                            // Each tab entry is 3 bytes, and its ushort at byte 1 is the position.
                            // A found tab counts only when that position is below aje(tabs).
                            if (FieldAt(result, 16) != 14 && *(ushort*)((byte*)agm(tabs, (uint)FieldAt(result, 16)) + 1) < aje(tabs))
                            {
                                // Distance past the tab. Example: x 300, tab position 120 and
                                // ᜀ(tabs) 100 give 80, with kind 2.
                                FieldAt(result, 12) = FieldAt(point, 16) - *(ushort*)((byte*)agm(tabs, (uint)FieldAt(result, 16)) + 1) - ᜀ(tabs);
                                FieldAt(result, 0) = 2;
                                indentHit = true;
                            }
                        }
                        if (!indentHit)
                        {
                            handled = true;
                        }
                    }
                    if (indentHit)
                    {
                        hit = true;
                    }
                    else if (!(FieldAt(result, 0) == 1 && FieldAt(point, 16) > FieldAt(view, RulerMaxPositionOffset)))
                    {
                        // Reached only with kind 1 and x no greater than the max position field.
                        // Points beyond that field leave hit false.
                        if (ᜉ(settings))
                        {
                            ᜀ(view, markers, FieldAt(point, 16) - agp(tabs), 0, 0, result);
                            handled = true;
                        }
                        if (ᜑ(settings) && FieldAt(result, 8) != 0)
                        {
                            ᜀ(view, (ᝋ*)((byte*)point + 16), result);
                            handled = true;
                        }
                        // handled may already be true from a missed tab or indent probe, so hit
                        // can be true here while the kind stays 1.
                        hit = handled;
                    }
                }
            }
        }
        if (hit)
        {
            // The kind is normalized when ᜐ(settings) holds or anc rejects the kind. Kinds 0 and 1
            // become a miss, 2 to 10 stay, 11 to 14 become 9, 15 to 17 become 10, and any other
            // value becomes 0 and a miss.
            if (ᜐ(settings) || !anc(view, (ᜉ.ឍ.ᜀ)FieldAt(result, 0)))
            {
                switch (FieldAt(result, 0))
                {
                case 0:
                    hit = false;
                    break;
                case 1:
                    FieldAt(result, 0) = 0;
                    hit = false;
                    break;
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                    break;
                case 9:
                    break;
                case 10:
                    break;
                case 11:
                case 12:
                case 13:
                case 14:
                    FieldAt(result, 0) = 9;
                    break;
                case 15:
                case 16:
                case 17:
                    FieldAt(result, 0) = 10;
                    break;
                default:
                    FieldAt(result, 0) = 0;
                    hit = false;
                    break;
                }
            }
        }
        return hit;
    }

    /// <summary>
    /// Edits 14 slots of 3 bytes: a type byte plus a ushort position, where position 0 marks an
    /// empty slot. Positions are stored as short. A type other than 5 with a position of 0 or less
    /// changes nothing.
    /// </summary>
    internal static unsafe void SetTab(ᜉ.ឋ* view, int position, uint type)
    {
        ᜉ.ង* tabs = (ᜉ.ង*)((byte*)view + RulerTabsOffset);
        uint index;
        byte* entries = (byte*)agh(tabs);
        if (type == 5u)
        {
            // For type 5 the count is reset to 0, and the first empty slot or existing type-5 slot
            // gets the entry. The count then becomes that index plus 1.
            ago(tabs, 0u);
            index = 0u;
            while (index < 14u)
            {
                if (*(ushort*)(entries + index * 3u + 1) == 0 || entries[index * 3u] == 5)
                {
                    entries[index * 3u] = 5;
                    *(short*)(entries + index * 3u + 1) = (short)position;
                    ago(tabs, index + 1u);
                    break;
                }
                index = index + 1u;
            }
        }
        else if (position > 0)
        {
            index = 0u;
            while (index < 14u)
            {
                // Reaching the type-5 entry means the new tab goes before it. The type-5 entry
                // moves one slot right, unless it sits in the last slot, in which case nothing is
                // written.
                if (entries[index * 3u] == 5)
                {
                    if (index >= 13u)
                    {
                        break;
                    }
                    // The count covers both the new entry and the moved type-5 entry.
                    ago(tabs, index + 2u);
                    entries[index * 3u + 3] = 5;
                    *(ushort*)(entries + index * 3u + 4) = *(ushort*)(entries + index * 3u + 1);
                    entries[index * 3u] = (byte)type;
                    *(short*)(entries + index * 3u + 1) = (short)position;
                    break;
                }
                uint existing = *(ushort*)(entries + index * 3u + 1);
                // An empty slot or one with the same position is overwritten in place, so
                // duplicate positions replace each other.
                if (existing == 0u || (int)existing == position)
                {
                    entries[index * 3u] = (byte)type;
                    *(short*)(entries + index * 3u + 1) = (short)position;
                    break;
                }
                // Slots are kept in ascending position order. Example: with 100 and 300 stored,
                // inserting 200 passes slot 0 and is placed at slot 1.
                if (existing < (uint)position)
                {
                    index = index + 1u;
                    continue;
                }
                // A count of 14 means the table is full, so the tab is dropped. Any other nonzero
                // count first calls amu.
                if (agd(tabs) != 0u)
                {
                    if (agd(tabs) == 14u)
                    {
                        break;
                    }
                    amu(tabs);
                }
                // The slots from index onward are handed to ᜁ one slot further on, 14 − index − 1
                // slots in all, to free slot index.
                if (index != 13u)
                {
                    ᜁ((void*)(entries + index * 3u + 3), (void*)(entries + index * 3u), (14u - index - 1u) * 3u);
                }
                entries[index * 3u] = (byte)type;
                *(short*)(entries + index * 3u + 1) = (short)position;
                break;
            }
        }
    }

    /// <summary>
    /// Moves the slots after index one slot left, then makes the last slot (bytes 39 to 41) type 1
    /// with position 0. For index 13 only that last slot is written.
    /// </summary>
    internal static unsafe void RemoveTab(ᜉ.ឋ* view, ច* tabStops, uint index)
    {
        byte* entries = (byte*)tabStops;
        if (index < 13u)
        {
            ᜁ((void*)(entries + index * 3u), (void*)(entries + index * 3u + 3), (14u - index - 1u) * 3u);
        }
        entries[42 - 3] = 1;
        *(short*)(entries + 42 - 3 + 1) = 0;
    }

    internal static unsafe ᜉ.ន* Construct(ᜉ.ន* item)
    {
        afl((ᜉ.ba*)((byte*)item + 12));
        return item;
    }

    /// <summary>
    /// The mouse position, minus the mouse origin and the ruler origin, is snapped in marker mode,
    /// then the indent is added and the result is clamped. Example: mouse 400, mouse origin 10 and
    /// origin 40 snap 350, and an indent of 20 gives about 370 before clamping.
    /// </summary>
    internal static unsafe void UpdateTrackingPosition(ᜉ.ឋ* view, ᜉ.ឌ* context)
    {
        uint alignment;
        int position;
        int displayed = 0;
        int newPosition;
        int oldPosition;
        bool moved = false;
        ᜉ.ញ.ᜁ* tracker = (ᜉ.ញ.ᜁ*)((byte*)view + RulerTrackerOffset);
        position = ClampPosition(view, SnapToGrid(view, FieldAt(view, RulerMousePositionOffset) - FieldAt(view, RulerMouseOriginOffset) - FieldAt(view, RulerOriginOffset), MarkerTrackingMode) + FieldAt(view, RulerIndentOffset));
        // The value shown to the caller is relative to the indent when the fixed field is set.
        // Otherwise side 0 uses the aha pair and any other side mirrors the value against the ahg
        // pair.
        if (FieldAt(view, RulerFixedOffset) != 0)
        {
            displayed = position - FieldAt(view, RulerIndentOffset);
        }
        else if (FieldAt(view, RulerSideOffset) == 0)
        {
            displayed = position - FieldAt(aha(view), 0) + FieldAt(aha(view), 4);
        }
        else
        {
            displayed = FieldAt(ahg(view), 0) - position + FieldAt(ahg(view), 4);
        }
        newPosition = position;
        // When the position is unchanged nothing is repainted and no notice is sent.
        if (newPosition != FieldAt(view, RulerMarkerPositionOffset))
        {
            oldPosition = FieldAt(view, RulerMarkerPositionOffset);
            aji(tracker);
            moved = true;
            FieldAt(view, RulerMarkerPositionOffset) = newPosition;
            // When amy(tracker) is true, the leading and trailing edges, the second one a marker
            // width further on, are repainted at both the old and new spots. Otherwise a single
            // mark using the side field is repainted at each spot.
            if (amy(tracker))
            {
                ᜂ(view, FieldAt(context, 0), oldPosition, LeadingEdge, false, false);
                ᜂ(view, FieldAt(context, 0), oldPosition + FieldAt(view, RulerMarkerWidthOffset), TrailingEdge, false, false);
                ᜂ(view, FieldAt(context, 0), newPosition, LeadingEdge, false, false);
                ᜂ(view, FieldAt(context, 0), newPosition + FieldAt(view, RulerMarkerWidthOffset), TrailingEdge, false, false);
            }
            else
            {
                ᜂ(view, FieldAt(context, 0), oldPosition, (ᜉ.bc.ᜀ)FieldAt(view, RulerSideOffset), false, false);
                ᜂ(view, FieldAt(context, 0), newPosition, (ᜉ.bc.ᜀ)FieldAt(view, RulerSideOffset), false, false);
            }
        }
        if (FieldAt(view, RulerFixedOffset) == 0 && !ᜍ((ᜉ.az*)((byte*)view + RulerSettingsOffset)))
        {
            // Alignments 1, 2 and 128 measure from the left margin. Alignments 4, 8 and 32768
            // measure back from the text width plus the right margin. Any other alignment keeps
            // the earlier value.
            alignment = (uint)FieldAt(view, RulerAlignmentOffset);
            switch (alignment)
            {
            case 1u:
            case 2u:
            case 128u:
                displayed = position + FieldAt(view, RulerLeftMarginOffset);
                break;
            case 4u:
            case 8u:
            case 32768u:
                displayed = FieldAt(view, RulerTextWidthOffset) + FieldAt(view, RulerRightMarginOffset) - position;
                break;
            }
        }
        if (moved)
        {
            ᜀ(view, context, displayed, false);
        }
    }

    /// <summary>
    /// Derives the fraction and precision from the resolution, then, unless unit mode is 2, a step
    /// and a reduced numerator and denominator for SnapToGrid.
    /// </summary>
    internal static unsafe void ComputeScale(ᜉ.ឋ* view, c* dc)
    {
        FieldAt(view, RulerFractionOffset) = 1;
        FieldAt(view, RulerPrecisionOffset) = 1;
        uint value = (uint)FieldAt(view, RulerResolutionOffset);
        // The fraction is 100 below 10, 10 below 100 and 1 otherwise.
        if (value < 10u)
        {
            FieldAt(view, RulerFractionOffset) = 100;
        }
        else if (value < 100u)
        {
            FieldAt(view, RulerFractionOffset) = 10;
        }
        // Each further factor of ten multiplies the precision by 10. Resolution 2540 gives 25 and
        // then precision 10. Resolution 100000 gives precision 1000.
        value = value / 100u;
        while (true)
        {
            value = value / 10u;
            if (value < 1u)
            {
                break;
            }
            FieldAt(view, RulerPrecisionOffset) = FieldAt(view, RulerPrecisionOffset) * 10;
        }
        // A unit base below 100 gives one more digit of precision and, when possible, a tenfold
        // smaller fraction.
        if ((uint)FieldAt(view, RulerUnitBaseOffset) < 100u)
        {
            FieldAt(view, RulerPrecisionOffset) = FieldAt(view, RulerPrecisionOffset) * 10;
            if ((uint)FieldAt(view, RulerFractionOffset) > 1u)
            {
                FieldAt(view, RulerFractionOffset) = (int)((uint)FieldAt(view, RulerFractionOffset) / 10u);
            }
        }
        if (FieldAt(view, RulerUnitModeOffset) != 2)
        {
            FieldAt(view, RulerScaleNumeratorOffset) = FieldAt(view, RulerUnitBaseOffset) * 720;
            if (FieldAt(view, RulerUnitModeOffset) == 0)
            {
                uint step;
                int capability;
                if (ᜍ((ᜉ.az*)((byte*)view + RulerSettingsOffset)))
                {
                    capability = 88;
                }
                else
                {
                    capability = 90;
                }
                // All of these factors must be nonzero for the division on the next line.
                uint divisor = (uint)(ᜀ(dc, capability) * FieldAt(view, RulerZoomOffset) * FieldAt(view, RulerPrecisionOffset) * FieldAt(view, RulerUnitBaseOffset));
                step = (uint)(FieldAt(view, RulerFractionOffset) * 25400 * FieldAt(view, RulerResolutionOffset)) / divisor * (uint)FieldAt(view, RulerPrecisionOffset);
                value = 1u;
                // Rounds the step to 1, 2 or 5 times a power of ten. Step 37 becomes 3 with a
                // value of 10, then 50. Step 7 gives 10, and step 0 gives 1.
                while (step >= 10u)
                {
                    step = step / 10u;
                    value = value * 10u;
                }
                if (step >= 5u)
                {
                    value = value * 10u;
                }
                else if (step >= 2u)
                {
                    value = value * 5u;
                }
                else if (step >= 1u)
                {
                    value = value * 2u;
                }
                // Trailing zeros of the step are traded against the fraction while the fraction is
                // above 1.
                while ((uint)FieldAt(view, RulerFractionOffset) > 1u && value % 10u == 0u)
                {
                    FieldAt(view, RulerFractionOffset) = (int)((uint)FieldAt(view, RulerFractionOffset) / 10u);
                    value = value / 10u;
                }
                FieldAt(view, RulerStepOffset) = (int)value;
                FieldAt(view, RulerScaleNumeratorOffset) = FieldAt(view, RulerScaleNumeratorOffset) * (FieldAt(view, RulerStepOffset) * FieldAt(view, RulerPrecisionOffset));
                FieldAt(view, RulerScaleDenominatorOffset) = FieldAt(view, RulerResolutionOffset) * 127 * FieldAt(view, RulerFractionOffset);
            }
            else
            {
                FieldAt(view, RulerScaleDenominatorOffset) = FieldAt(view, RulerUnitCustomOffset) * 127;
            }
            // Removes common factors of ten. Example: 7200 over 1270 becomes 720 over 127.
            while ((uint)FieldAt(view, RulerScaleDenominatorOffset) % 10u == 0u && (uint)FieldAt(view, RulerScaleNumeratorOffset) % 10u == 0u)
            {
                FieldAt(view, RulerScaleNumeratorOffset) = (int)((uint)FieldAt(view, RulerScaleNumeratorOffset) / 10u);
                FieldAt(view, RulerScaleDenominatorOffset) = (int)((uint)FieldAt(view, RulerScaleDenominatorOffset) / 10u);
            }
        }
    }

    /// <summary>
    /// Unit mode 2 returns the value unchanged. Otherwise the absolute value is rounded to a whole
    /// number of scale steps and the sign is restored afterwards.
    /// </summary>
    internal static unsafe int SnapToGrid(ᜉ.ឋ* view, int value, ᜉ.ឍ.ᜀ mode)
    {
        uint snapped;
        int maximum = FieldAt(view, RulerMaxPositionOffset);
        snapped = 0u;
        uint step;
        int result;
        bool negative;
        bool unbounded = false;
        negative = false;
        if (FieldAt(view, RulerUnitModeOffset) == 2)
        {
            result = value;
        }
        else
        {
            if (value == 0)
            {
                snapped = 0u;
            }
            else
            {
                if (value < 0)
                {
                    value = -value;
                    negative = true;
                }
                bool markerMode = mode == MarkerTrackingMode || (int)mode >= 11 && (int)mode <= 17;
                // Outside marker modes any value at or past the maximum becomes the maximum.
                // Marker modes skip the upper clamp.
                if (value >= maximum && !markerMode)
                {
                    snapped = (uint)maximum;
                }
                else
                {
                    if (value >= maximum)
                    {
                        unbounded = true;
                    }
                    int numerator = FieldAt(view, RulerScaleNumeratorOffset);
                    int denominator = FieldAt(view, RulerScaleDenominatorOffset);
                    // Example: numerator 720, denominator 127 and value 100 give (12700 + 360) /
                    // 720 = 18 steps, and 18 × 720 / 127 = 102. value × denominator must fit in an
                    // int.
                    uint steps = (uint)(value * denominator + (int)((uint)numerator / 2u)) / (uint)numerator;
                    snapped = steps * (uint)numerator;
                    // A nonzero unit mode adds half the denominator so that division rounds. Mode
                    // 0 truncates.
                    if (FieldAt(view, RulerUnitModeOffset) != 0)
                    {
                        snapped = snapped + (uint)denominator / 2u;
                    }
                    snapped = snapped / (uint)denominator;
                    if (snapped == 0u || snapped > (uint)maximum && !unbounded)
                    {
                        // One step in ruler units. 720 over 127 gives 6. A zero result becomes 6
                        // only in StepInsideMode. An oversized result loses one step in that mode
                        // and otherwise becomes the maximum.
                        step = (uint)(numerator + (int)((uint)denominator / 2u)) / (uint)denominator;
                        if (snapped == 0u)
                        {
                            if (mode == StepInsideMode)
                            {
                                snapped = step;
                            }
                        }
                        else if (mode == StepInsideMode)
                        {
                            snapped = snapped - step;
                        }
                        else
                        {
                            snapped = (uint)maximum;
                        }
                    }
                }
            }
            int signedValue;
            if (negative)
            {
                signedValue = -(int)snapped;
            }
            else
            {
                signedValue = (int)snapped;
            }
            result = signedValue;
        }
        return result;
    }

    internal static unsafe void UpdateMarkerState(ᜉ.ឋ* view, c* dc)
    {
        // Works only when ajj(tracker) is true. It clears the tracker state, then passes the
        // window, aix(markers), the side minus 1 and the position relative to the min to ᜀ. A true
        // result notifies through ᜈ and a false one through ᜁ.
        if (ajj((ᜉ.ញ.ᜁ*)((byte*)view + RulerTrackerOffset)))
        {
            FieldAt(view, RulerTrackerStateOffset) = 0;
            if (ᜀ((ᜅ.t*)((byte*)view + RulerWindowOffset), aix((ᜉ.គ*)((byte*)view + RulerMarkersOffset)), (uint)(FieldAt(view, RulerSideOffset) - 1), FieldAt(view, RulerMarkerPositionOffset) - FieldAt(view, RulerMinOffset)))
            {
                ᜈ((ᜉ.ឋ.ᜁ*)((byte*)view + RulerNotifyOffset));
            }
            else
            {
                ᜁ((ᜉ.ឋ.ᜁ*)((byte*)view + RulerNotifyOffset));
            }
        }
    }
}
