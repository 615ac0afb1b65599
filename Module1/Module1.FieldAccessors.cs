internal partial class Module1 {
    /// <summary>
    /// Forwards to the seven-argument overload. The int at byte offset 40 of self is inserted as
    /// the second argument, and the other arguments pass through unchanged.
    /// </summary>
    internal static unsafe int ᜀ(ᜅ.u* self, c* text, int mode, int option, g* first, g* second)
    {
        return ᜀ(self, *(int*)((nint)self + 40), text, mode, option, first, second);
    }

    /// <summary>
    /// The int at offset 40 is used as the handle only when the one-argument ᜀ(self) test returns
    /// true; otherwise 0 is passed. The result is whatever the three-argument overload returns for
    /// that handle and index.
    /// </summary>
    internal static unsafe s* ᜀ(ᜅ.u* self, int index)
    {
        int handle;
        if (ᜀ(self))
        {
            handle = *(int*)((nint)self + 40);
        }
        else
        {
            handle = 0;
        }
        return ᜀ(self, handle, index);
    }

    /// <summary>
    /// True when bit 0x40 of the first int is set; all other bits are ignored.
    /// </summary>
    internal static unsafe bool zw(ᜈ.ag.ᜀ* self)
    {
        int value;
        if ((*(int*)self & 64) != 0)
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }

    /// <summary>
    /// The first int is masked before it is compared, so bits outside mask never matter. For
    /// example, value 0x13 with mask 0x03 and expected 0x03 gives true.
    /// </summary>
    internal static unsafe bool ᜀ(ᜈ.ag.ᜁ* self, uint mask, uint expected)
    {
        int value;
        if ((*(int*)self & (int)mask) == (int)expected)
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }

    /// <summary>
    /// Works on the ᜅ.u sub-object at byte offset 1324. If the one-argument test on it fails,
    /// nothing else is called and the result is false. Otherwise the call at 3 runs with mode 5,
    /// option 1, and position passed as both g pointers, and the result is true only if that call
    /// returns 0.
    /// </summary>
    internal static unsafe bool zh(ᜈ.ah* self, c* text, g* position)
    {
        bool found = false;
        bool result;
        if (ᜀ((ᜅ.u*)((nint)self + 1324)))
        {
            int status = ᜀ((ᜅ.u*)((nint)self + 1324), text, 5, 1, position, position);
            if (status == 0)
            {
                found = true;
            }
        }
        result = found;
        return result;
    }

    /// <summary>
    /// Copies only the first int from other, then returns self so calls can be chained.
    /// </summary>
    internal static unsafe ᜉ.az* ᜀ(ᜉ.az* self, ᜉ.az* other)
    {
        *(int*)self = *(int*)other;
        return self;
    }

    internal static unsafe ᜉ.ba* ᜀ(ᜉ.ba* self, ᜉ.ba* other)
    {
        *(int*)self = *(int*)other;
        return self;
    }

    /// <summary>
    /// Zeroes the first int. The ᜉ.bb initializer at 217 uses this on its flag word at offset 8.
    /// </summary>
    internal static unsafe ᜉ.bb.ᜁ* ᜀ(ᜉ.bb.ᜁ* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static unsafe ᜉ.bc.ᜁ* ᜀ(ᜉ.bc.ᜁ* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Zero-fills all 28 bytes of self through the ᜀ(void*, int, uint) helper.
    /// </summary>
    internal static unsafe void ᜀ(ᜉ.bd* self)
    {
        ᜀ((void*)self, 0, 28u);
    }

    /// <summary>
    /// Hands the first int to sh before clearing. After this call the whole 28-byte block,
    /// including that int, reads 0.
    /// </summary>
    internal static unsafe void ᜁ(ᜉ.bd* self)
    {
        sh(*(int*)self);
        ᜀ(self);
    }

    /// <summary>
    /// Delegates to the two-argument ᜁ overload and returns self for chaining.
    /// </summary>
    internal static unsafe ᜉ.bd* ᜀ(ᜉ.bd* self, ᜉ.bd* other)
    {
        ᜁ(self, other);
        return self;
    }

    internal static unsafe ᜉ.bd* adm(ᜉ.bd* self)
    {
        ᜀ(self);
        return self;
    }

    internal static unsafe void ᜂ(ᜉ.bd* self)
    {
        ᜁ(self);
    }

    /// <summary>
    /// Uses the same 28-byte size as ᜉ.bd. A ᜉ.គ stores its ᜉ.bd part at offset 0 and this ᜉ.ខ part
    /// directly after it, at offset 28.
    /// </summary>
    internal static unsafe void ᜀ(ᜉ.ខ* self)
    {
        ᜀ((void*)self, 0, 28u);
    }

    /// <summary>
    /// Passes the first int to sh, then clears all 28 bytes.
    /// </summary>
    internal static unsafe void ᜁ(ᜉ.ខ* self)
    {
        sh(*(int*)self);
        ᜀ(self);
    }

    internal static unsafe ᜉ.ខ* ᜀ(ᜉ.ខ* self, ᜉ.ខ* other)
    {
        ᜁ(self, other);
        return self;
    }

    internal static unsafe ᜉ.ខ* adw(ᜉ.ខ* self)
    {
        ᜀ(self);
        return self;
    }

    internal static unsafe void ᜂ(ᜉ.ខ* self)
    {
        ᜁ(self);
    }

    /// <summary>
    /// Clears only the byte at offset 56. The two 28-byte parts at offsets 0 and 28 are left
    /// untouched.
    /// </summary>
    internal static unsafe void ᜀ(ᜉ.គ* self)
    {
        *(sbyte*)((nint)self + 56) = 0;
    }

    /// <summary>
    /// Copies in three steps: the ᜉ.bd part at 0, the ᜉ.ខ part at 28, then the byte at 56. When
    /// self equals other, the whole copy is skipped, so the nested copies never see the same source
    /// and destination.
    /// </summary>
    internal static unsafe void ᜀ(ᜉ.គ* self, ᜉ.គ* other)
    {
        if ((nint)self == (nint)other)
        {
        }
        else
        {
            ᜀ((ᜉ.bd*)self, (ᜉ.bd*)other);
            ᜀ((ᜉ.ខ*)((nint)self + 28), (ᜉ.ខ*)((nint)other + 28));
            *(byte*)((nint)self + 56) = *(byte*)((nint)other + 56);
        }
    }

    internal static unsafe ᜉ.គ* aek(ᜉ.គ* self, ᜉ.គ* other)
    {
        ᜀ(self, other);
        return self;
    }

    /// <summary>
    /// Zero-fills 32 bytes, which is 4 more than the ᜉ.bd and ᜉ.ខ blocks.
    /// </summary>
    internal static unsafe void ᜀ(ᜉ.ឃ* self)
    {
        ᜀ((void*)self, 0, 32u);
    }

    /// <summary>
    /// Passes the first int to sh, then clears the 32 bytes.
    /// </summary>
    internal static unsafe void ᜁ(ᜉ.ឃ* self)
    {
        sh(*(int*)self);
        ᜀ(self);
    }

    internal static unsafe ᜉ.ឃ* ᜀ(ᜉ.ឃ* self, ᜉ.ឃ* other)
    {
        ᜁ(self, other);
        return self;
    }

    internal static unsafe void ᜂ(ᜉ.ឃ* self)
    {
        ᜁ(self);
    }

    internal static unsafe ᜉ.ង.ᜀ* ᜀ(ᜉ.ង.ᜀ* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static unsafe ᜉ.ង.ᜀ* ᜀ(ᜉ.ង.ᜀ* self, ᜉ.ង.ᜀ* other)
    {
        *(int*)self = *(int*)other;
        return self;
    }

    /// <summary>
    /// Copies a ᜉ.ង in three pieces: the 32-byte ᜉ.ឃ at 0, the ᜉ.គ at 32 (spanning up to offset
    /// 88), and a raw 186-byte block covering offsets 89 through 274. Every field read below at
    /// offsets 113 to 267 lies inside that raw block. Copying onto itself does nothing.
    /// </summary>
    internal static unsafe void aey(ᜉ.ង* self, ᜉ.ង* other)
    {
        if ((nint)self == (nint)other)
        {
        }
        else
        {
            ᜀ((ᜉ.ឃ*)self, (ᜉ.ឃ*)other);
            aek((ᜉ.គ*)((nint)self + 32), (ᜉ.គ*)((nint)other + 32));
            ᜀ((void*)((nint)self + 89), (void*)((nint)other + 89), 186u);
        }
    }

    /// <summary>
    /// Clears only the flag word at offset 8; bytes 0 through 7 keep their values.
    /// </summary>
    internal static unsafe ᜉ.bb* ᜀ(ᜉ.bb* self)
    {
        ᜀ((ᜉ.bb.ᜁ*)((nint)self + 8));
        return self;
    }

    internal static unsafe ᜉ.bc* ᜀ(ᜉ.bc* self)
    {
        ᜀ((ᜉ.bc.ᜁ*)((nint)self + 8));
        return self;
    }

    internal static unsafe ᜉ.ឋ.ᜁ* ᜀ(ᜉ.ឋ.ᜁ* self, ᜉ.ឋ.ᜁ* other)
    {
        *(int*)self = *(int*)other;
        return self;
    }

    /// <summary>
    /// Tests bit 0x80 of the first int.
    /// </summary>
    internal static unsafe bool ᜀ(ᜉ.az* self)
    {
        int value;
        if ((*(int*)self & 128) != 0)
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }

    /// <summary>
    /// Tests bit 0x1000.
    /// </summary>
    internal static unsafe bool ᜁ(ᜉ.az* self)
    {
        int value;
        if ((*(int*)self & 4096) != 0)
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }

    /// <summary>
    /// The mask 16640 is 0x4100, so this is true if either bit 0x4000 or bit 0x100 is set.
    /// </summary>
    internal static unsafe bool ᜂ(ᜉ.az* self)
    {
        return ᜀ(self, 16640u);
    }

    /// <summary>
    /// True only when bit 0x1000 is set and at least one of bits 0x4000 or 0x100 is also set.
    /// </summary>
    internal static unsafe bool ᜃ(ᜉ.az* self)
    {
        int value;
        if (ᜁ(self) && ᜂ(self))
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }

    /// <summary>
    /// An any-bit test: one shared bit is enough. The overload at 408, by contrast, requires every
    /// bit of the mask.
    /// </summary>
    internal static unsafe bool ᜀ(ᜉ.az* self, uint mask)
    {
        int value;
        if ((*(int*)self & (int)mask) != 0)
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }

    /// <summary>
    /// Replaces the whole value with 1. The two setters that follow store 2 and 6 in the same way.
    /// </summary>
    internal static unsafe void ᜀ(ᜉ.ba* self)
    {
        *(int*)self = 1;
    }

    internal static unsafe void ᜁ(ᜉ.ba* self)
    {
        *(int*)self = 2;
    }

    internal static unsafe void ᜂ(ᜉ.ba* self)
    {
        *(int*)self = 6;
    }

    internal static unsafe ᜉ.ba* afl(ᜉ.ba* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Compares the two stored ints for exact equality.
    /// </summary>
    internal static unsafe bool ᜀ(ᜉ.ba* self, uint* other)
    {
        int value;
        if (*(int*)self == *(int*)other)
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }

    /// <summary>
    /// Tests bit 1 of the ᜉ.bb flag word.
    /// </summary>
    internal static unsafe bool adi(ᜉ.bb.ᜁ* self)
    {
        int value;
        if ((*(int*)self & 1) != 0)
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }

    /// <summary>
    /// Sets bit 2.
    /// </summary>
    internal static unsafe void adj(ᜉ.bb.ᜁ* self)
    {
        *(int*)self = *(int*)self | 2;
    }

    /// <summary>
    /// Clears bit 2, since -3 is ~2.
    /// </summary>
    internal static unsafe void ᜁ(ᜉ.bb.ᜁ* self)
    {
        *(int*)self = *(int*)self & -3;
    }

    /// <summary>
    /// Clears bit 4, since -5 is ~4.
    /// </summary>
    internal static unsafe void ᜂ(ᜉ.bb.ᜁ* self)
    {
        *(int*)self = *(int*)self & -5;
    }

    internal static unsafe bool afq(ᜉ.bb.ᜁ* self)
    {
        int value;
        if ((*(int*)self & 4) != 0)
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }

    /// <summary>
    /// Sets bit 8. The next method clears it (-9 is ~8), and afr tests it.
    /// </summary>
    internal static unsafe void ᜃ(ᜉ.bb.ᜁ* self)
    {
        *(int*)self = *(int*)self | 8;
    }

    internal static unsafe void ᜄ(ᜉ.bb.ᜁ* self)
    {
        *(int*)self = *(int*)self & -9;
    }

    internal static unsafe bool afr(ᜉ.bb.ᜁ* self)
    {
        int value;
        if ((*(int*)self & 8) != 0)
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }

    /// <summary>
    /// Sets bits 2 and 4 in one step. afs reports true only when both are present.
    /// </summary>
    internal static unsafe void ᜅ(ᜉ.bb.ᜁ* self)
    {
        *(int*)self = *(int*)self | 6;
    }

    internal static unsafe bool afs(ᜉ.bb.ᜁ* self)
    {
        return ᜀ(self, 6u);
    }

    /// <summary>
    /// All bits of mask must be set. For example, flags 0x2 with mask 6 gives false, while flags
    /// 0xE gives true.
    /// </summary>
    internal static unsafe bool ᜀ(ᜉ.bb.ᜁ* self, uint mask)
    {
        int value;
        if ((*(int*)self & (int)mask) == (int)mask)
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }

    /// <summary>
    /// The ᜉ.bb methods from here through afv forward to the flag word at offset 8. They add no
    /// extra logic.
    /// </summary>
    internal static unsafe bool aez(ᜉ.bb* self)
    {
        return adi((ᜉ.bb.ᜁ*)((nint)self + 8));
    }

    internal static unsafe void afa(ᜉ.bb* self)
    {
        adj((ᜉ.bb.ᜁ*)((nint)self + 8));
    }

    internal static unsafe void ᜁ(ᜉ.bb* self)
    {
        ᜁ((ᜉ.bb.ᜁ*)((nint)self + 8));
    }

    internal static unsafe void ᜂ(ᜉ.bb* self)
    {
        ᜂ((ᜉ.bb.ᜁ*)((nint)self + 8));
    }

    internal static unsafe bool aft(ᜉ.bb* self)
    {
        return afq((ᜉ.bb.ᜁ*)((nint)self + 8));
    }

    internal static unsafe void ᜃ(ᜉ.bb* self)
    {
        ᜃ((ᜉ.bb.ᜁ*)((nint)self + 8));
    }

    internal static unsafe void ᜄ(ᜉ.bb* self)
    {
        ᜄ((ᜉ.bb.ᜁ*)((nint)self + 8));
    }

    /// <summary>
    /// Inverted test: true when bit 8 of the flag word is clear.
    /// </summary>
    internal static unsafe bool afu(ᜉ.bb* self)
    {
        int value;
        if (!afr((ᜉ.bb.ᜁ*)((nint)self + 8)))
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }

    internal static unsafe void ᜅ(ᜉ.bb* self)
    {
        ᜅ((ᜉ.bb.ᜁ*)((nint)self + 8));
    }

    internal static unsafe bool afv(ᜉ.bb* self)
    {
        return afs((ᜉ.bb.ᜁ*)((nint)self + 8));
    }

    /// <summary>
    /// Increments the stored int in place and returns the new value. For example, 4 becomes 5, and
    /// 5 is returned.
    /// </summary>
    internal static unsafe ᜉ.bb.ᜀ ᜀ(ᜉ.bb.ᜀ* self)
    {
        *(int*)self = *(int*)self + 1;
        return (ᜉ.bb.ᜀ)(*(int*)self);
    }

    /// <summary>
    /// Stores 2 into the ᜉ.ba at offset 12. The next two methods store 1 and 6 there.
    /// </summary>
    internal static unsafe void ᜀ(ᜉ.ផ* self)
    {
        ᜁ((ᜉ.ba*)((nint)self + 12));
    }

    internal static unsafe void ᜁ(ᜉ.ផ* self)
    {
        ᜀ((ᜉ.ba*)((nint)self + 12));
    }

    internal static unsafe void ᜂ(ᜉ.ផ* self)
    {
        ᜂ((ᜉ.ba*)((nint)self + 12));
    }

    /// <summary>
    /// Sets bit 2 of the ᜉ.ង.ᜀ word; aex tests it. The method after aex clears bit 8, and aga tests
    /// bit 8.
    /// </summary>
    internal static unsafe void aew(ᜉ.ង.ᜀ* self)
    {
        *(int*)self = *(int*)self | 2;
    }

    internal static unsafe bool aex(ᜉ.ង.ᜀ* self)
    {
        int value;
        if ((*(int*)self & 2) != 0)
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }

    internal static unsafe void ᜁ(ᜉ.ង.ᜀ* self)
    {
        *(int*)self = *(int*)self & -9;
    }

    internal static unsafe bool aga(ᜉ.ង.ᜀ* self)
    {
        int value;
        if ((*(int*)self & 8) != 0)
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }

    /// <summary>
    /// Reads an unaligned int at offset 113. agx treats this value as the low bound.
    /// </summary>
    internal static unsafe int ᜀ(ᜉ.ង* self)
    {
        return *(int*)((nint)self + 113);
    }

    /// <summary>
    /// Reads the int at offset 121. agx treats this value as the high bound.
    /// </summary>
    internal static unsafe int ᜁ(ᜉ.ង* self)
    {
        return *(int*)((nint)self + 121);
    }

    /// <summary>
    /// Returns the start of an array of 12-byte ᜉ.bb entries at offset 137.
    /// </summary>
    internal static unsafe ᜉ.bb* agb(ᜉ.ង* self)
    {
        return (ᜉ.bb*)((nint)self + 137);
    }

    /// <summary>
    /// The offset is index times 12, computed in uint. For example, index 2 gives 137 + 24 = 161.
    /// </summary>
    internal static unsafe ᜉ.bb* ᜀ(ᜉ.ង* self, uint index)
    {
        return (ᜉ.bb*)((nint)self + 137 + (int)(index * 12u));
    }

    internal static unsafe ᜉ.bb* agc(ᜉ.ង* self)
    {
        return (ᜉ.bb*)((nint)self + 137 + unchecked(12 * 0));
    }

    /// <summary>
    /// Returns entry 1, since 149 = 137 + 12.
    /// </summary>
    internal static unsafe ᜉ.bb* agj(ᜉ.ង* self)
    {
        return (ᜉ.bb*)((nint)self + 149);
    }

    /// <summary>
    /// Returns entry 2, at offset 161.
    /// </summary>
    internal static unsafe ᜉ.bb* ᜂ(ᜉ.ង* self)
    {
        return (ᜉ.bb*)((nint)self + 137 + unchecked(12 * 2));
    }

    /// <summary>
    /// Stores the span that agx computes, at offset 197.
    /// </summary>
    internal static unsafe void ᜀ(ᜉ.ង* self, int value)
    {
        *(int*)((nint)self + 197) = value;
    }

    /// <summary>
    /// Returns entries that are 3 bytes each, starting at offset 225. For example, index 4 gives
    /// offset 237.
    /// </summary>
    internal static unsafe ច* agm(ᜉ.ង* self, uint index)
    {
        return (ច*)((nint)self + 225 + (int)(index * 3u));
    }

    /// <summary>
    /// Reads the entry count for the 3-byte array, at offset 267.
    /// </summary>
    internal static unsafe uint agd(ᜉ.ង* self)
    {
        return (uint)(*(int*)((nint)self + 267));
    }

    /// <summary>
    /// Tests bit 0x400000. agx treats this bit as the reversed-direction switch.
    /// </summary>
    internal static unsafe bool ᜀ(ᜉ.ឋ.ᜀ* self)
    {
        int value;
        if ((*(int*)self & 4194304) != 0)
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }

    internal static unsafe void ᜀ(ᜉ.ឋ.ᜁ* self)
    {
        *(int*)self = *(int*)self | 2;
    }

    /// <summary>
    /// The ᜉ.ង is embedded at offset 2092 of ᜉ.ឋ. These three methods return its 12-byte entries 0,
    /// 1 and 2.
    /// </summary>
    internal static unsafe ᜉ.bb* ᜀ(ᜉ.ឋ* self)
    {
        return agc((ᜉ.ង*)((nint)self + 2092));
    }

    internal static unsafe ᜉ.bb* ᜁ(ᜉ.ឋ* self)
    {
        return agj((ᜉ.ង*)((nint)self + 2092));
    }

    internal static unsafe ᜉ.bb* ᜂ(ᜉ.ឋ* self)
    {
        return ᜂ((ᜉ.ង*)((nint)self + 2092));
    }

    /// <summary>
    /// Keeps only the low 8 bits. For example, 0x102 (258) gives 2, which removes the 256 that agx
    /// adds in reversed mode.
    /// </summary>
    internal static uint ᜀ(ᜉ.bb.ᜀ value)
    {
        return (uint)(int)value & 255u;
    }

    /// <summary>
    /// Places the three ᜉ.bb entries. It uses the three int margins at offset 540 of self and the
    /// low and high bounds of the ᜉ.ង. A margin of 32768 makes the entry take its reference
    /// position directly and sets flag 8; any other margin clears flag 8. Example, not reversed,
    /// with low 100, high 500 and margins {10, 20, 30}: first = 110, last = 140, span = 30, middle
    /// = 480, gap = 379.
    /// </summary>
    internal static unsafe void agx(ᜉ.ឋ* self)
    {
        ᜉ.ង* layout = (ᜉ.ង*)((nint)self + 2092);
        int* margins = (int*)((nint)self + 540);
        ᜉ.bb* first = ᜀ(self);
        ᜉ.bb* middle = ᜁ(self);
        ᜉ.bb* last = ᜂ(self);
        bool reversed = ᜀ((ᜉ.ឋ.ᜀ*)((nint)self + 1880));

        *(int*)first = reversed ? 256 : 0;
        *(int*)middle = reversed ? 257 : 1;
        *(int*)last = reversed ? 258 : 2;

        if (margins[0] == 32768)
        {
            *(int*)((nint)first + 4) = reversed ? ᜁ(layout) : ᜀ(layout);
            ᜃ(first);
        }
        else
        {
            *(int*)((nint)first + 4) = reversed ? ᜁ(layout) - margins[0] : margins[0] + ᜀ(layout);
            ᜄ(first);
        }

        // last is measured from first's position, not from a bound. With the 32768 value it takes
        // first's position exactly.
        if (margins[2] == 32768)
        {
            *(int*)((nint)last + 4) = *(int*)((nint)first + 4);
            ᜃ(last);
        }
        else
        {
            *(int*)((nint)last + 4) = reversed
                ? *(int*)((nint)first + 4) - margins[2]
                : *(int*)((nint)first + 4) + margins[2];
            ᜄ(last);
        }

        // Stores last minus first at offset 197. When reversed this is zero or negative; for
        // example, first 490 and margin 30 give last 460 and a span of -30.
        ᜀ(layout, *(int*)((nint)last + 4) - *(int*)((nint)first + 4));

        // middle is measured from the opposite bound: from the high bound normally and from the
        // low bound when reversed.
        if (margins[1] == 32768)
        {
            *(int*)((nint)middle + 4) = reversed ? ᜀ(layout) : ᜁ(layout);
            ᜃ(middle);
        }
        else
        {
            *(int*)((nint)middle + 4) = reversed ? ᜀ(layout) + margins[1] : ᜁ(layout) - margins[1];
            ᜄ(middle);
        }

        // The count is checked first so that count - 1u is never evaluated on 0. The distance from
        // the measuring bound to middle, minus 1 and floored at 0, is written as a short into
        // bytes 1 and 2 of the last 3-byte entry.
        uint count = agd(layout);
        if (count != 0u)
        {
            int gap = reversed
                ? ᜁ(layout) - *(int*)((nint)middle + 4) - 1
                : *(int*)((nint)middle + 4) - ᜀ(layout) - 1;
            int clamped;
            if (gap > 0)
            {
                clamped = gap;
            }
            else
            {
                clamped = 0;
            }
            *(short*)((nint)agm(layout, count - 1u) + 1) = (short)clamped;
        }

        // Runs only after all positions are set. Each entry with flag 1 also gets flags 2 and 4,
        // in the order first, last, middle.
        if (aez(first))
        {
            ᜅ(first);
        }
        if (aez(last))
        {
            ᜅ(last);
        }
        if (aez(middle))
        {
            ᜅ(middle);
        }
    }

    /// <summary>
    /// Acts only when bit 8 of the word at 2363 is set, and clears that bit before recomputing so
    /// each request is handled once. aln then runs before agx. If bit 2 of the same word is clear,
    /// text goes to the four-argument ᜀ; when text is null, bit 2 is set on the word at 1884
    /// instead.
    /// </summary>
    internal static unsafe void ᜀ(ᜉ.ឋ* self, c* text)
    {
        if (!aga((ᜉ.ង.ᜀ*)((nint)self + 2363)))
        {
        }
        else
        {
            ᜁ((ᜉ.ង.ᜀ*)((nint)self + 2363));
            aln(self);
            agx(self);
            if (!aex((ᜉ.ង.ᜀ*)((nint)self + 2363)))
            {
                if (text != null)
                {
                    ᜀ(self, text, false, 0);
                }
                else
                {
                    ᜀ((ᜉ.ឋ.ᜁ*)((nint)self + 1884));
                }
            }
        }
    }

    internal static unsafe ᜉ.ផ* afw(ᜉ.ផ* self)
    {
        afl((ᜉ.ba*)((nint)self + 12));
        return self;
    }

    /// <summary>
    /// Zero-fills 156 bytes, then sets the short at offset 70 to all ones. The fill has to come
    /// first, or it would wipe out that short.
    /// </summary>
    internal static unsafe void ᜀ(ᜅ.q* self)
    {
        ᜀ((void*)self, 0, 156u);
        *(short*)((nint)self + 70) = unchecked((short)65535);
    }

    internal static unsafe void ᜁ(ᜅ.q* self)
    {
        ᜀ(self);
    }

    /// <summary>
    /// Stores the value at offset 432. The ᜀ(self, output) overload passes it on, and wo and ws
    /// compare it before and after.
    /// </summary>
    internal static unsafe void ᜀ(ᜅ.t* self, uint value)
    {
        *(int*)((nint)self + 432) = (int)value;
    }

    internal static unsafe bool tl(ᜅ.t* self)
    {
        return ata(self, (uint)(*(int*)((nint)self + 460)));
    }

    internal static unsafe bool ᜀ(ᜅ.t* self, int* output)
    {
        return ᜀ(self, (uint)(*(int*)((nint)self + 432)), output);
    }

    /// <summary>
    /// Chooses the int at offset 444 when useAlternate is true, otherwise the int at 460, and
    /// passes it to atb.
    /// </summary>
    internal static unsafe bool tq(ᜅ.t* self, bool useAlternate)
    {
        uint index;
        if (useAlternate)
        {
            index = (uint)(*(int*)((nint)self + 444));
        }
        else
        {
            index = (uint)(*(int*)((nint)self + 460));
        }
        return atb(self, index);
    }

    /// <summary>
    /// Subtracts the two ints at 492 and 500 from the int at 484. For example, 1000 - 50 - 30 =
    /// 920.
    /// </summary>
    internal static unsafe int tm(ᜅ.t* self)
    {
        return *(int*)((nint)self + 484) - *(int*)((nint)self + 492) - *(int*)((nint)self + 500);
    }

    /// <summary>
    /// Uses the same pattern as tm, with offsets 480, 488 and 496.
    /// </summary>
    internal static unsafe int wn(ᜅ.t* self)
    {
        return *(int*)((nint)self + 480) - *(int*)((nint)self + 488) - *(int*)((nint)self + 496);
    }

    /// <summary>
    /// Returns 567 when the ᜁ test on the ᜅ.t.ᜀ at offset 12 holds, otherwise 0. The same constant
    /// 567 appears in the divisor at 833.
    /// </summary>
    internal static unsafe int wr(ᜅ.t* self)
    {
        int extra;
        if (ᜁ((ᜅ.t.ᜀ*)((nint)self + 12)))
        {
            extra = 567;
        }
        else
        {
            extra = 0;
        }
        return extra;
    }

    /// <summary>
    /// Requires exact equality with 2048, so a value with other bits set does not match. The next
    /// method does the same check against 1024.
    /// </summary>
    internal static unsafe bool ᜃ(ᜅ.t* self)
    {
        int value;
        if (*(int*)((nint)self + 504) == 2048)
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }

    internal static unsafe bool ᜄ(ᜅ.t* self)
    {
        int value;
        if (*(int*)((nint)self + 504) == 1024)
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }

    /// <summary>
    /// Uses unsigned division plus one. For example, length 3000 with ints 600, 50 and 30 at 516,
    /// 492 and 500 gives 3000 / 1247 = 2, then 3. A negative length is reinterpreted as a large
    /// unsigned number.
    /// </summary>
    internal static unsafe uint ᜀ(ᜅ.t* self, int length)
    {
        return (uint)length / (uint)(*(int*)((nint)self + 516) + *(int*)((nint)self + 492) + *(int*)((nint)self + 500) + 567) + 1u;
    }

    internal static unsafe bool abd(ᜅ.t* self, bool flag)
    {
        return ᜀ(self, (uint)(*(int*)((nint)self + 460)), flag);
    }

    internal static unsafe bool ahv(ᜅ.t* self, int value)
    {
        return ᜀ(self, value, (uint)(*(int*)((nint)self + 460)));
    }

    /// <summary>
    /// Recomputes the value at 432 from the length at 56 only when all of these hold: the int at 4,
    /// read as unsigned, is below 1400; the int at 48 is nonzero; ᜁ(self) is true; and the int at
    /// 516 is nonzero. Returns true only if the stored value actually changed. Because of the
    /// unsigned comparison, a negative int at 4 fails the test.
    /// </summary>
    internal static unsafe bool wo(ᜅ.t* self)
    {
        bool changed;
        uint previous = (uint)(*(int*)((nint)self + 432));
        if ((uint)(*(int*)((nint)self + 4)) < 1400u && *(int*)((nint)self + 48) != 0 && ᜁ(self) && *(int*)((nint)self + 516) != 0)
        {
            ᜀ(self, ᜀ(self, *(int*)((nint)self + 56)));
        }
        int differs;
        if (*(int*)((nint)self + 432) != (int)previous)
        {
            differs = 1;
        }
        else
        {
            differs = 0;
        }
        changed = differs != 0;
        return changed;
    }

    /// <summary>
    /// Same logic as wo, but the gating int is at 204 and the length is at 212.
    /// </summary>
    internal static unsafe bool ws(ᜅ.t* self)
    {
        bool changed;
        uint previous = (uint)(*(int*)((nint)self + 432));
        if ((uint)(*(int*)((nint)self + 4)) < 1400u && *(int*)((nint)self + 204) != 0 && ᜁ(self) && *(int*)((nint)self + 516) != 0)
        {
            ᜀ(self, ᜀ(self, *(int*)((nint)self + 212)));
        }
        int differs;
        if (*(int*)((nint)self + 432) != (int)previous)
        {
            differs = 1;
        }
        else
        {
            differs = 0;
        }
        changed = differs != 0;
        return changed;
    }

    /// <summary>
    /// Sets or clears bit 1 according to enabled; all other bits are preserved.
    /// </summary>
    internal static unsafe void ᜀ(ᜅ.w* self, bool enabled)
    {
        if (enabled)
        {
            *(int*)self = *(int*)self | 1;
        }
        else
        {
            *(int*)self = *(int*)self & -2;
        }
    }

    internal static unsafe void ᜉ(ᜅ.w* self)
    {
        *(int*)self = *(int*)self | 1;
    }

    /// <summary>
    /// Tests bit 1 of the ᜉ.az word. The next method tests bit 2.
    /// </summary>
    internal static unsafe bool ᜄ(ᜉ.az* self)
    {
        int value;
        if ((*(int*)self & 1) != 0)
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }

    internal static unsafe bool ᜅ(ᜉ.az* self)
    {
        int value;
        if ((*(int*)self & 2) != 0)
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        return value != 0;
    }
}
