/*
 * Helpers on a partial class that read and write fields of unmanaged structures by adding fixed
 * byte offsets to a base pointer. RecalculateExtents is the main routine: it compares a stored
 * value on a view with a current one and, when they differ, picks one of three layout modes and
 * writes start, low, high and spare bounds back into the view. Most other methods test, set or
 * clear bits in a 32-bit word, and typed overloads forward to them after adding that type's field
 * offset. Resource slots are 8-byte records from view offset 2648 whose second int is a reference
 * count; AcquireSlot increments it, while DecrementReference and FreeIfUnreferenced act on it.
 */
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns the int at offset 2640 unchanged unless ana on the block at 2492 is false and the
    /// int at 2620 differs from it; only then are the bounds rebuilt and the result taken from alx.
    /// </summary>
    internal static int RecalculateExtents(ᜉ.ឋ* view)
    {
        // The previous value doubles as the default result, so every early exit returns what was
        // last recorded.
        int previous = *(int*)((byte*)view + 2640);
        int result = previous;
        if (!ana((ᜉ.ញ.ᜁ*)((byte*)view + 2492)))
        {
            // A zero delta means nothing changed since the last recalculation, so all work is
            // skipped.
            int delta = *(int*)((byte*)view + 2620) - previous;
            if (delta != 0)
            {
                ᜇ((ᜉ.ញ.ᜁ*)((byte*)view + 2492));
                // When ᜀ fails, only ᜎ runs: the bounds, offset 2640 and the result stay as they
                // were.
                if (!ᜀ((ᜅ.t*)((byte*)view + 12), (ᝋ*)((byte*)view + 2452)))
                {
                    ᜎ(view);
                }
                else
                {
                    // first and last point into an array of 52-byte records; end is the record one
                    // step past last, and the mode 1 loop needs it reachable from first in 52-byte
                    // steps or it never stops.
                    ᜉ.ក* first = *(ᜉ.ក**)((byte*)view + 2444);
                    ᜉ.ក* last = *(ᜉ.ក**)((byte*)view + 2448);
                    ᜉ.ក* end = (ᜉ.ក*)((byte*)last + 52);
                    // These pointers alias view fields, so every write below lands directly in the
                    // view.
                    int* margin = (int*)((byte*)view + 2452);
                    int* layoutMode = (int*)((byte*)view + 2460);
                    int* start = (int*)((byte*)view + 2464);
                    int* low = (int*)((byte*)view + 2468);
                    int* high = (int*)((byte*)view + 2472);
                    int* spare = (int*)((byte*)view + 2480);

                    // qq is checked before rk, so mode 1 wins when both are true; mode 0 is the
                    // fallback.
                    if (qq())
                    {
                        *layoutMode = 1;
                    }
                    else if (rk())
                    {
                        *layoutMode = 2;
                    }
                    else
                    {
                        *layoutMode = 0;
                    }

                    // When the int at 2436 is 1 the start is just the margin; otherwise ᜀ of the
                    // record before first is added. Either way the start is then capped at first's
                    // leading int.
                    if (*(int*)((byte*)view + 2436) == 1)
                    {
                        *start = *margin;
                    }
                    else
                    {
                        *start = ᜀ((ᜉ.ក*)((byte*)first - 52)) + *margin;
                    }
                    *start = Math.Min(*start, *(int*)first);

                    // limit is the larger of the int at 1916 and ᜃ of the table at 2092.
                    int limit = Math.Max(*(int*)((byte*)view + 1916), ᜃ((ᜉ.ឃ*)((byte*)view + 2092)));

                    // With a single record both bounds come from limit and ᜃ and are floored at
                    // first's leading int, and the mode is forced to 0. Example: limit 500,
                    // first's int at 8 is 100, margin 10, leading int 200 gives low = max(390,
                    // 200) = 390.
                    if (first == last)
                    {
                        *low = Math.Max(limit - *(int*)((byte*)first + 8) - *margin, *(int*)first);
                        *high = Math.Max(ᜃ((ᜉ.ឃ*)((byte*)view + 2092)) - *(int*)((byte*)first + 8) - *margin, *(int*)first);
                        *layoutMode = 0;
                    }
                    else
                    {
                        switch (*layoutMode)
                        {
                            // Mode 0 sets only low, from the next record's leading int minus
                            // first's int at 8 and the margin; high keeps its previous value.
                            case 0:
                                *low = Math.Max(*(int*)((byte*)first + 52) - *(int*)((byte*)first + 8) - *margin, *(int*)first);
                                break;
                            case 1:
                                {
                                    *spare = 0;
                                    // spare totals the heights at offset 12, while extra adds only
                                    // the part of each height above the margin. Example: heights
                                    // 30 and 5 with margin 10 give spare 35 and extra 20.
                                    int extra = 0;
                                    ᜉ.ក* item = (ᜉ.ក*)((byte*)first + 52);
                                    while (true)
                                    {
                                        int height = *(int*)((byte*)item + 12);
                                        *spare = *spare + height;
                                        extra = extra + Math.Max(height - *margin, 0);
                                        // The test comes after the record is added, so end itself
                                        // is included before the loop stops.
                                        if (item == end)
                                        {
                                            break;
                                        }
                                        item = (ᜉ.ក*)((byte*)item + 52);
                                    }
                                    *low = *(int*)first + extra;
                                    *high = *low;
                                    break;
                                }
                            case 2:
                                {
                                    // Mode 2 makes spare the room left under limit after ᜀ of last
                                    // plus the margin, clamped at zero. Example: limit 800 and
                                    // offset 650 give spare 150 and low = first's leading int +
                                    // 150.
                                    int offset = ᜀ(last) + *margin;
                                    *spare = Math.Max(limit - offset, 0);
                                    *low = *(int*)first + *spare;
                                    *high = *(int*)first + Math.Max(ᜃ((ᜉ.ឃ*)((byte*)view + 2092)) - offset, 0);
                                    break;
                                }
                        }
                    }

                    *(int*)((byte*)view + 2640) = *(int*)first;
                    // The new reference value is stored before alx runs, so the next call compares
                    // against it; alx receives the int at 2620 minus the int at 2636.
                    result = alx(view, *(int*)((byte*)view + 2620) - *(int*)((byte*)view + 2636));
                    // ᜆ and then ᜈ run on the block at 2492 after the bounds are written, pairing
                    // with the ᜇ call made before them.
                    ᜆ((ᜉ.ញ.ᜁ*)((byte*)view + 2492));
                    ᜈ((ᜉ.ញ.ᜁ*)((byte*)view + 2492));
                }
            }
        }
        return result;
    }

    /// <summary>
    /// ahh always runs first; the int at 2432 then selects a handler, and values other than 15 and
    /// 16 do nothing further.
    /// </summary>
    internal static void Dispatch(ᜉ.ឋ* view, ᜉ.ឌ* argument)
    {
        ahh(view);
        switch (*(int*)((byte*)view + 2432))
        {
            case 15:
                ᜈ(view, argument);
                break;
            case 16:
                ᜉ(view, argument);
                break;
        }
    }

    /// <summary>
    /// Four preparation calls run in fixed order; marking only happens when aes of the table at
    /// 2092 is nonzero and ᜀ on the view is false.
    /// </summary>
    internal static void UpdateVisibleLines(ᜉ.ឋ* view, c* context, ᜉ.ទ* region)
    {
        ᜏ(view, context);
        ᜅ((ᜉ.ង.ᜀ*)((byte*)view + 2363));
        ᜁ(view, context);
        ᜐ(view, context);
        if (aes((ᜉ.ឃ*)((byte*)view + 2092)) != 0u && !ᜀ((ᜅ.y*)view))
        {
            if (aes((ᜉ.ឃ*)((byte*)view + 2092)) > 1u)
            {
                // Passes the address of record count-2 counted from the int at 2440. Example:
                // count 3 gives base + 156 - 104 = base + 52, record 1.
                ᜀ(region, *(int*)((byte*)view + 2440) + (int)(aes((ᜉ.ឃ*)((byte*)view + 2092)) * 52u) - 104);
            }
            if (aes((ᜉ.ឃ*)((byte*)view + 2092)) != aeq((ᜉ.ឃ*)((byte*)view + 2092)))
            {
                // Record count-1 is passed only when aes and aeq disagree; with count 3 that is
                // base + 104.
                ᜀ(region, *(int*)((byte*)view + 2440) + (int)(aes((ᜉ.ឃ*)((byte*)view + 2092)) * 52u) - 52);
            }
        }
    }

    /// <summary>
    /// ᜀ runs on every call; full chooses between three further steps and two lighter calls on the
    /// fields at 2363 and 1884.
    /// </summary>
    internal static void Refresh(ᜉ.ឋ* view, c* context, [MarshalAs(UnmanagedType.U1)] bool full)
    {
        ᜀ(view, context);
        if (full)
        {
            ᜄ(view, context);
            ᜃ(view, context);
            ᜅ(view, context);
        }
        else
        {
            ᜆ((ᜉ.ង.ᜀ*)((byte*)view + 2363));
            ᜁ((ᜉ.ឋ.ᜁ*)((byte*)view + 1884));
        }
    }

    /// <summary>
    /// The old pointer is released through ᜂ unless it is the new value or the px() marker, so
    /// assigning the same value twice releases nothing. Returns holder for chaining.
    /// </summary>
    internal static ᜇ.z* AssignHandle(ᜇ.z* holder, aa* value)
    {
        if (*(aa**)holder != value && *(aa**)holder != px())
        {
            ᜂ(*(aa**)holder);
        }
        *(aa**)holder = value;
        return holder;
    }

    internal static aa* GetHandle(ᜇ.z* holder)
    {
        return *(aa**)holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSet(ᜇ.z* holder)
    {
        // Emptiness is judged against px(), not null.
        return *(aa**)holder != px();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEmpty(ᜇ.z* holder)
    {
        return *(aa**)holder == px();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsStateMarked(ᜅ.ᜮ* state)
    {
        // Tests bit 0x20; MarkState sets 48 (0x10 and 0x20), so this is true right after
        // MarkState.
        return (*(int*)state & 32) != 0;
    }

    internal static void MarkState(ᜅ.ᜮ* state)
    {
        *(int*)state = *(int*)state | 48;
    }

    internal static void ApplyDefaultMode(ᜅ.w* mode)
    {
        // Mask 22 covers bits 2, 4 and 16; the call clears 2 and 4 and sets 16.
        SetMasked(mode, 22u, 16u);
    }

    /// <summary>
    /// Bits are ORed in without masking, so bits outside mask are set as well.
    /// </summary>
    internal static void SetMasked(ᜅ.w* mode, uint mask, uint bits)
    {
        *(int*)mode = *(int*)mode & ~(int)mask | (int)bits;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag1(ᜉ.ba* flags)
    {
        return (*(int*)flags & 1) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag2(ᜉ.ba* flags)
    {
        return (*(int*)flags & 2) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag4(ᜉ.ba* flags)
    {
        return (*(int*)flags & 4) != 0;
    }

    /// <summary>
    /// Overwrites the whole word, clearing every other flag.
    /// </summary>
    internal static void SetOnlyFlag8(ᜉ.ba* flags)
    {
        *(int*)flags = 8;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag8(ᜉ.ba* flags)
    {
        return (*(int*)flags & 8) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag1Or4(ᜉ.ba* flags)
    {
        // Mask 5 is bits 1 and 4.
        return HasAnyFlag(flags, 5u);
    }

    internal static ᜉ.ba* CopyFlags(ᜉ.ba* target, ᜉ.ba* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool FlagsDiffer(ᜉ.ba* flags, uint* other)
    {
        // Compares whole words, so any difference in any bit counts.
        return *(int*)flags != *(int*)other;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasAnyFlag(ᜉ.ba* flags, uint mask)
    {
        return (*(int*)flags & (int)mask) != 0;
    }

    internal static void AddFlags(ᜉ.ba* target, ᜉ.ba* source)
    {
        *(int*)target = *(int*)target | *(int*)source;
    }

    /// <summary>
    /// Node flags are the word at offset 12; the part overloads below use 12, entries 16 and items
    /// 324.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag2(ᜉ.ន* node)
    {
        return HasFlag2((ᜉ.ba*)((byte*)node + 12));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag4(ᜉ.ន* node)
    {
        return HasFlag4((ᜉ.ba*)((byte*)node + 12));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag8(ᜉ.ន* node)
    {
        return HasFlag8((ᜉ.ba*)((byte*)node + 12));
    }

    internal static void SetOnlyFlag8(ᜉ.ន* node)
    {
        SetOnlyFlag8((ᜉ.ba*)((byte*)node + 12));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag2(ᜉ.ផ* part)
    {
        return HasFlag2((ᜉ.ba*)((byte*)part + 12));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag4(ᜉ.ផ* part)
    {
        return HasFlag4((ᜉ.ba*)((byte*)part + 12));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag1Or4(ᜉ.ផ* part)
    {
        return HasFlag1Or4((ᜉ.ba*)((byte*)part + 12));
    }

    /// <summary>
    /// The extent is the int at offset 24; the ᜉ.គ overload reads the same memory as a ᜉ.bd.
    /// </summary>
    internal static int GetExtent(ᜉ.bd* range)
    {
        return *(int*)((byte*)range + 24);
    }

    internal static int GetExtent(ᜉ.គ* range)
    {
        return GetExtent((ᜉ.bd*)range);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag2(ᜉ.ត* entry)
    {
        return HasFlag2((ᜉ.ba*)((byte*)entry + 16));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag1(ᜉ.ត* entry)
    {
        return HasFlag1((ᜉ.ba*)((byte*)entry + 16));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag1Or4(ᜉ.ត* entry)
    {
        return HasFlag1Or4((ᜉ.ba*)((byte*)entry + 16));
    }

    internal static void FreeIfUnreferenced(ᜉ.ឆ* slot)
    {
        // The count at offset 4 being zero triggers ᜁ on the slot.
        if (*(int*)((byte*)slot + 4) == 0)
        {
            ᜁ(slot);
        }
    }

    internal static void DecrementReference(ᜉ.ឆ* slot)
    {
        // The count stops at zero instead of going negative.
        if (*(int*)((byte*)slot + 4) != 0)
        {
            *(int*)((byte*)slot + 4) = *(int*)((byte*)slot + 4) - 1;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag400(ᜉ.ឋ.ᜀ* flags)
    {
        return (*(int*)flags & 1024) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool FlagsDiffer(ᜉ.ឋ.ᜁ* flags, uint* other)
    {
        return *(int*)flags != *(int*)other;
    }

    internal static s* GetOrCreateResource(ᜉ.ឋ* view)
    {
        // When ᜁ reports the field at 3120 needs filling, aat stores ahc(view) there before aau
        // reads it.
        if (ᜁ((ᜇ.aj*)((byte*)view + 3120)))
        {
            aat((ᜇ.aj*)((byte*)view + 3120), ahc(view));
        }
        return aau((ᜇ.aj*)((byte*)view + 3120));
    }

    internal static ᝇ* AcquireResource(ᜉ.ឋ* view, int index)
    {
        // Slot index i lives at 2648 + 8i and its size at 3148 + 4i; index 2 gives slot 2664 and
        // size 3156. The index is not range-checked here.
        return AcquireSlot((ᜉ.ឆ*)((byte*)view + 2648 + index * 8), (uint)*(int*)((byte*)view + 3148 + index * 4));
    }

    internal static void ReleaseResource(ᜉ.ឋ* view, int index)
    {
        DecrementReference((ᜉ.ឆ*)((byte*)view + 2648 + index * 8));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag1(ᜉ.ណ* item)
    {
        return HasFlag1((ᜉ.ba*)((byte*)item + 324));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag4(ᜉ.ណ* item)
    {
        return HasFlag4((ᜉ.ba*)((byte*)item + 324));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag1Or4(ᜉ.ណ* item)
    {
        return HasFlag1Or4((ᜉ.ba*)((byte*)item + 324));
    }

    internal static void FreeUnusedResources(ᜉ.ឋ* view)
    {
        // 59 slots of 8 bytes end exactly at offset 3120, the field used by GetOrCreateResource.
        for (uint index = 0u; index < 59u; index++)
        {
            FreeIfUnreferenced((ᜉ.ឆ*)((byte*)view + 2648 + (int)(index * 8u)));
        }
    }

    internal static void FreeAllResources(ᜉ.ឋ* view)
    {
        for (uint index = 0u; index < 59u; index++)
        {
            // ᜁ runs on every slot whatever its reference count.
            ᜁ((ᜉ.ឆ*)((byte*)view + 2648 + (int)(index * 8u)));
        }
    }

    internal static void Render(ᜉ.ឋ* view, c* context, g* target, uint options)
    {
        // The result of ᜀ on the view picks between the three-argument and four-argument
        // renderers; options is used only in the second.
        if (ᜀ((ᜅ.y*)view))
        {
            ᜀ((ᜅ.y*)view, context, target);
        }
        else
        {
            ᜀ((ᜅ.y*)view, context, target, options);
        }
    }

    internal static void RenderPart(ᜉ.ឋ* view, g* target, uint options)
    {
        // Same test as Render; the else branch passes the int at offset 4 with a zero argument.
        if (ᜀ((ᜅ.y*)view))
        {
            ul((ᜅ.y*)view, target);
        }
        else
        {
            ᜀ(*(int*)((byte*)view + 4), target, 0, options);
        }
    }

    internal static ᝇ* AcquireSlot(ᜉ.ឆ* slot, uint size)
    {
        // An empty slot is filled from ᜀ(0, 0, size); if it is still empty, the empty pointer
        // comes back and the count is left alone.
        if (IsEmpty((ᜇ.ធ*)slot))
        {
            aly((ᜇ.ធ*)slot, ᜀ(0, 0, size));
            if (IsEmpty((ᜇ.ធ*)slot))
            {
                return GetPointer((ᜇ.ធ*)slot);
            }
        }
        *(int*)((byte*)slot + 4) = *(int*)((byte*)slot + 4) + 1;
        return GetPointer((ᜇ.ធ*)slot);
    }

    internal static ᝇ* GetPointer(ᜇ.ធ* holder)
    {
        return *(ᝇ**)holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEmpty(ᜇ.ធ* holder)
    {
        // Emptiness here is judged against qd().
        return *(ᝇ**)holder == qd();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag8000(ᜉ.az* flags)
    {
        return (*(int*)flags & 32768) != 0;
    }

    internal static ᜉ.ក.ᜀ* ClearFlags(ᜉ.ក.ᜀ* flags)
    {
        *(int*)flags = 0;
        return flags;
    }

    internal static ᜉ.ក* Allocate(ᜉ.ឃ* table, uint count)
    {
        // Any existing array is released through ᜁ first. A nonzero count asks qw for count * 52
        // bytes with alignment 8, e.g. 3 records take 156 bytes.
        if (*(ᜉ.ក**)table != null)
        {
            ᜁ(table);
        }
        if (count != 0u)
        {
            *(ᜉ.ក**)table = (ᜉ.ក*)qw(count * 52u, 8u);
            // The count at offset 8 is stored only when the request returned a pointer.
            if (*(ᜉ.ក**)table != null)
            {
                *(int*)((byte*)table + 8) = (int)count;
            }
        }
        return *(ᜉ.ក**)table;
    }

    internal static void SetLimit(ᜉ.ឃ* table, int value)
    {
        *(int*)((byte*)table + 16) = value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag1000(ᜉ.ឋ.ᜀ* flags)
    {
        return (*(int*)flags & 4096) != 0;
    }

    internal static void SetFlag20000(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags = *(int*)flags | 131072;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag20000(ᜉ.ឋ.ᜀ* flags)
    {
        return (*(int*)flags & 131072) != 0;
    }

    internal static void SetFlag40000(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags = *(int*)flags | 262144;
    }

    internal static void ClearFlag40000(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags = *(int*)flags & ~262144;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlags60000(ᜉ.ឋ.ᜀ* flags)
    {
        // 393216 is 0x60000, so both 0x20000 and 0x40000 must be set.
        return HasAllFlags(flags, 393216u);
    }

    internal static void ClearFlagsE0000(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags = *(int*)flags & ~917504;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasAllFlags(ᜉ.ឋ.ᜀ* flags, uint mask)
    {
        return (*(int*)flags & (int)mask) == (int)mask;
    }

    internal static void SetPrimaryFlag(ᜉ.ណ* item, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        // ᜀ(item) runs only when the byte at 340 actually changes, and before the new value is
        // stored.
        if ((value ? 1 : 0) != *(byte*)((byte*)item + 340))
        {
            ᜀ(item);
            *(bool*)((byte*)item + 340) = value;
        }
    }

    /// <summary>
    /// Unlike SetPrimaryFlag, this writes the byte at 342 with no change check or callback.
    /// </summary>
    internal static void SetSecondaryFlag(ᜉ.ណ* item, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        *(bool*)((byte*)item + 342) = value;
    }

    internal static ᜉ.ក* InitializeEntry(ᜉ.ក* entry)
    {
        // Offset 48 is the last int of a 52-byte record.
        ClearFlags((ᜉ.ក.ᜀ*)((byte*)entry + 48));
        return entry;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool UpdateSizeMode(ᜉ.ឋ* view)
    {
        bool changed = false;
        // Needs ᜍ on the flags at 1876 and tk on the field at 12 of at least 1500.
        if (ᜍ((ᜉ.az*)((byte*)view + 1876)) && tk((ᜅ.t*)((byte*)view + 12)) >= 1500u)
        {
            if (!HasFlag20000((ᜉ.ឋ.ᜀ*)((byte*)view + 1880)))
            {
                SetFlag20000((ᜉ.ឋ.ᜀ*)((byte*)view + 1880));
                changed = true;
            }
            // ᜀ can report a change even when 0x20000 was already set.
            if (ᜀ(view, true, false))
            {
                changed = true;
            }
        }
        else
        {
            // Leaving the mode counts as a change only if 0x20000 had been set; the clear and ᜁ on
            // the table at 2092 run either way.
            if (HasFlag20000((ᜉ.ឋ.ᜀ*)((byte*)view + 1880)))
            {
                changed = true;
            }
            ClearFlagsE0000((ᜉ.ឋ.ᜀ*)((byte*)view + 1880));
            ᜁ((ᜉ.ឃ*)((byte*)view + 2092));
        }
        // aln runs on every path, after the flags are settled.
        aln(view);
        return changed;
    }

    internal static void Reset(ᜉ.ន* node)
    {
        ᜀ((ᜉ.ba*)((byte*)node + 12));
    }

    internal static void SetFlag1(ᜉ.ង.ᜀ* flags)
    {
        *(int*)flags = *(int*)flags | 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag1(ᜉ.ង.ᜀ* flags)
    {
        return (*(int*)flags & 1) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ChangeMode(ᜉ.ឋ* view, uint mode, b* owner)
    {
        bool changed = false;
        b* current = *(b**)((byte*)view + 1888);
        int currentMode = *(int*)((byte*)view + 2084);
        // The mode changes only for the registered owner at 1888, when it differs and the current
        // mode is 1 to 5; the new mode itself is not range-checked.
        if (current != null && current == owner && currentMode != (int)mode && (uint)currentMode >= 1u && (uint)currentMode <= 5u)
        {
            *(int*)((byte*)view + 2084) = (int)mode;
            if (ajw((ᜉ.ឋ.ᜀ*)((byte*)view + 1880)))
            {
                // ᜂ runs only when ajw on the flags at 1880 is true, after the new mode is stored.
                ᜂ(view, 0, false);
            }
            changed = true;
        }
        return changed;
    }

    /// <summary>
    /// Scans 14 entries for the positive short at offset 1 nearest target and returns its index, or
    /// 14 when none is within tolerance.
    /// </summary>
    internal static uint FindClosestEntry(ᜉ.ង* table, int target, int tolerance, [MarshalAs(UnmanagedType.U1)] bool exhaustive)
    {
        uint best = 14u;
        // Adding one lets a distance equal to the given tolerance match; afterwards tolerance
        // becomes the best distance, so later entries must be strictly closer and ties keep the
        // earlier index.
        tolerance = tolerance + 1;
        for (uint index = 0u; index < 14u; index++)
        {
            int value = *(short*)((byte*)agm(table, index) + 1);
            if (value <= 0)
            {
                continue;
            }
            // Without exhaustive, an entry whose first byte is 5 ends the scan.
            if (*(byte*)agm(table, index) == 5 && !exhaustive)
            {
                break;
            }
            int distance = value - target < 0 ? -(value - target) : value - target;
            if (distance < tolerance)
            {
                best = index;
                if (distance == 0)
                {
                    break;
                }
                tolerance = distance;
            }
            else if (best != 14u && !exhaustive)
            {
                break;
            }
        }
        return best;
    }

    internal static ᜉ.be* GetBeginEntry(ᜉ.bd* range)
    {
        // Entries are 4 bytes, so the begin index at offset 12 scales by 4; index 3 gives base +
        // 12. GetEndEntry uses the index at 16.
        return (ᜉ.be*)(*(byte**)range + *(int*)((byte*)range + 12) * 4);
    }

    internal static ᜉ.be* GetEndEntry(ᜉ.bd* range)
    {
        return (ᜉ.be*)(*(byte**)range + *(int*)((byte*)range + 16) * 4);
    }

    internal static uint GetBeginIndex(ᜉ.bd* range)
    {
        return (uint)*(int*)((byte*)range + 12);
    }

    internal static void SetBeginIndex(ᜉ.bd* range, uint value)
    {
        *(int*)((byte*)range + 12) = (int)value;
    }

    internal static void SetEndIndex(ᜉ.bd* range, uint value)
    {
        *(int*)((byte*)range + 16) = (int)value;
    }

    internal static void SetOffset(ᜉ.bd* range, int value)
    {
        *(int*)((byte*)range + 20) = value;
    }

    internal static void SetExtent(ᜉ.bd* range, int value)
    {
        *(int*)((byte*)range + 24) = value;
    }

    internal static void AddExtent(ᜉ.bd* range, int value)
    {
        *(int*)((byte*)range + 24) = *(int*)((byte*)range + 24) + value;
    }

    internal static void SetFlag2(ᜉ.ក.ᜀ* flags)
    {
        *(int*)flags = *(int*)flags | 2;
    }

    internal static void SetFlag8(ᜉ.ក.ᜀ* flags)
    {
        *(int*)flags = *(int*)flags | 8;
    }

    /// <summary>
    /// 5 sets bits 1 and 4 together.
    /// </summary>
    internal static void SetFlags5(ᜉ.ក.ᜀ* flags)
    {
        *(int*)flags = *(int*)flags | 5;
    }

    /// <summary>
    /// A cell holds the entry pointer at 0, two indices at 4 and 8, and edges at 12 through 24.
    /// </summary>
    internal static void SetEntry(ᜉ.ខ* cell, ᜉ.ក* entry)
    {
        *(ᜉ.ក**)cell = entry;
    }

    internal static void SetFirstIndex(ᜉ.ខ* cell, uint value)
    {
        *(int*)((byte*)cell + 4) = (int)value;
    }

    internal static void SetSecondIndex(ᜉ.ខ* cell, uint value)
    {
        *(int*)((byte*)cell + 8) = (int)value;
    }

    internal static void SetLeft(ᜉ.ខ* cell, int value)
    {
        *(int*)((byte*)cell + 12) = value;
    }

    internal static void SetTop(ᜉ.ខ* cell, int value)
    {
        *(int*)((byte*)cell + 16) = value;
    }

    internal static void SetRight(ᜉ.ខ* cell, int value)
    {
        *(int*)((byte*)cell + 20) = value;
    }

    internal static void SetBottom(ᜉ.ខ* cell, int value)
    {
        *(int*)((byte*)cell + 24) = value;
    }

    /// <summary>
    /// ᜉ.គ shares ᜉ.bd's layout, so the wrappers below just reinterpret the pointer.
    /// </summary>
    internal static ᜉ.bd* AsRange(ᜉ.គ* range)
    {
        return (ᜉ.bd*)range;
    }

    internal static ᜉ.be* GetBeginEntry(ᜉ.គ* range)
    {
        return GetBeginEntry((ᜉ.bd*)range);
    }

    internal static ᜉ.be* GetEndEntry(ᜉ.គ* range)
    {
        return GetEndEntry((ᜉ.bd*)range);
    }

    internal static uint GetBeginIndex(ᜉ.គ* range)
    {
        return GetBeginIndex((ᜉ.bd*)range);
    }

    internal static void SetBeginIndex(ᜉ.គ* range, uint value)
    {
        SetBeginIndex((ᜉ.bd*)range, value);
    }

    internal static void SetEndIndex(ᜉ.គ* range, uint value)
    {
        SetEndIndex((ᜉ.bd*)range, value);
    }

    internal static void SetOffset(ᜉ.គ* range, int value)
    {
        SetOffset((ᜉ.bd*)range, value);
    }
}
