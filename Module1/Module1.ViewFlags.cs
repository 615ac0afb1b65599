/*
 * Bit-flag helpers and field accessors for a large unmanaged state block. Every access goes
 * through a raw pointer plus a fixed byte offset. The helpers read and change two flag words that
 * are 32-bit integers inside that block: the ᜉ.ឋ.ᜀ word at offset 1880 and the ᜉ.ឋ.ᜁ word at
 * offset 1884. The state methods use these helpers to record what changed, then pass sub-regions
 * (offsets 12, 1876, 2092 and 2124) to helpers typed for those regions. The region at 2092 is
 * viewed both as ᜉ.ង and as ᜉ.ឃ, so both sets of helpers touch the same memory.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void ᜊ(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags &= -1025;
    }

    internal static unsafe void ᜀ(ᜉ.ឋ.ᜀ* flags, [MarshalAs(UnmanagedType.U1)] bool enable)
    {
        // Sets or clears bit 0x2000 in place, leaving all other bits unchanged.
        if (enable)
        {
            *(int*)flags |= 0x2000;
        }
        else
        {
            *(int*)flags &= ~0x2000;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ajr(ᜉ.ឋ.ᜀ* flags)
    {
        // Gives true when bit 0x2000 is set, whatever the other bits hold.
        long isSet = ((*(int*)flags & 0x2000) != 0) ? 1 : 0;
        return isSet != 0;
    }

    /// <summary>
    /// -16385 is ~0x4000, so only bit 0x4000 is cleared.
    /// </summary>
    internal static unsafe void ᜋ(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags &= -16385;
    }

    internal static unsafe void ᜌ(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags |= 0x8000;
    }

    /// <summary>
    /// -32769 is ~0x8000, so this undoes the bit that ᜌ sets.
    /// </summary>
    internal static unsafe void ᜍ(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags &= -32769;
    }

    internal static unsafe void ᜎ(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags |= 0x10000;
    }

    /// <summary>
    /// -65537 is ~0x10000, so this undoes the bit that ᜎ sets.
    /// </summary>
    internal static unsafe void ᜏ(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags &= -65537;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ajs(ᜉ.ឋ.ᜀ* flags)
    {
        long isSet = ((*(int*)flags & 0x10000) != 0) ? 1 : 0;
        return isSet != 0;
    }

    internal static unsafe void ᜐ(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags |= 0x10_0000;
    }

    /// <summary>
    /// -1048577 is ~0x100000, so this undoes the bit that ᜐ sets.
    /// </summary>
    internal static unsafe void ᜑ(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags &= -1048577;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ajt(ᜉ.ឋ.ᜀ* flags)
    {
        long isSet = ((*(int*)flags & 0x10_0000) != 0) ? 1 : 0;
        return isSet != 0;
    }

    internal static unsafe void ᜁ(ᜉ.ឋ.ᜀ* flags, [MarshalAs(UnmanagedType.U1)] bool enable)
    {
        // The clear mask -2097153 is ~0x200000, so this toggles the same bit that mq sets and aju
        // tests.
        if (enable)
        {
            *(int*)flags |= 0x20_0000;
        }
        else
        {
            *(int*)flags &= -2097153;
        }
    }

    internal static unsafe void mq(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags |= 0x20_0000;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool aju(ᜉ.ឋ.ᜀ* flags)
    {
        long isSet = ((*(int*)flags & 0x20_0000) != 0) ? 1 : 0;
        return isSet != 0;
    }

    internal static unsafe void mr(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags |= 0x40_0000;
    }

    /// <summary>
    /// XOR flips bit 0x400000: a set bit becomes clear and a clear bit becomes set, unlike mr,
    /// which only sets it.
    /// </summary>
    internal static unsafe void ms(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags ^= 0x40_0000;
    }

    /// <summary>
    /// -57 is ~0x38, so this clears bits 0x8, 0x10 and 0x20 together.
    /// </summary>
    internal static unsafe void mt(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags &= -57;
    }

    /// <summary>
    /// 0xC000 is 0x8000 | 0x4000, so this sets both bits in one step; mv clears the same pair
    /// (-49153 is ~0xC000).
    /// </summary>
    internal static unsafe void mu(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags |= 0xC000;
    }

    internal static unsafe void mv(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags &= -49153;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ajv(ᜉ.ឋ.ᜀ* flags)
    {
        // 2050 is 0x802, so this is true when either bit 0x800 or bit 0x2 is set.
        return ᜀ(flags, 2050u);
    }

    /// <summary>
    /// -2052 is ~0x803, so bits 0x1, 0x2 and 0x800 are cleared.
    /// </summary>
    internal static unsafe void mw(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags &= -2052;
    }

    internal static unsafe void mx(ᜉ.ឋ.ᜀ* flags)
    {
        ᜆ(flags);
    }

    internal static unsafe void my(ᜉ.ឋ.ᜀ* flags)
    {
        mw(flags);
    }

    /// <summary>
    /// Zeroes the whole word and returns the same pointer, so the call can be chained.
    /// </summary>
    internal static unsafe ᜉ.ឋ.ᜀ* agt(ᜉ.ឋ.ᜀ* flags)
    {
        *(int*)flags = 0;
        return flags;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ᜀ(ᜉ.ឋ.ᜀ* flags, uint mask)
    {
        // True when any bit of the mask is set, not all of them; a mask of 0 always gives false.
        long isSet = ((*(int*)flags & (int)mask) != 0) ? 1 : 0;
        return isSet != 0;
    }

    internal static unsafe void ᜁ(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags |= 1;
    }

    internal static unsafe void ᜂ(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags &= -2;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool agv(ᜉ.ឋ.ᜁ* flags)
    {
        long isSet = ((*(int*)flags & 1) != 0) ? 1 : 0;
        return isSet != 0;
    }

    /// <summary>
    /// Assigns rather than ORs, so every other bit, including bit 1, is dropped and only bit 2
    /// remains.
    /// </summary>
    internal static unsafe void ᜃ(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags = 2;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ake(ᜉ.ឋ.ᜁ* flags)
    {
        long isSet = ((*(int*)flags & 2) != 0) ? 1 : 0;
        return isSet != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool akf(ᜉ.ឋ.ᜁ* flags)
    {
        long isSet = ((*(int*)flags & 4) != 0) ? 1 : 0;
        return isSet != 0;
    }

    internal static unsafe void ᜄ(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags |= 8;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool akg(ᜉ.ឋ.ᜁ* flags)
    {
        long isSet = ((*(int*)flags & 8) != 0) ? 1 : 0;
        return isSet != 0;
    }

    internal static unsafe void ᜅ(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags |= 16;
    }

    internal static unsafe void ᜆ(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags &= -17;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool akh(ᜉ.ឋ.ᜁ* flags)
    {
        long isSet = ((*(int*)flags & 0x10) != 0) ? 1 : 0;
        return isSet != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool aki(ᜉ.ឋ.ᜁ* flags)
    {
        long isSet = ((*(int*)flags & 0x20) != 0) ? 1 : 0;
        return isSet != 0;
    }

    internal static unsafe void ᜇ(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags |= 64;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool akj(ᜉ.ឋ.ᜁ* flags)
    {
        long isSet = ((*(int*)flags & 0x40) != 0) ? 1 : 0;
        return isSet != 0;
    }

    internal static unsafe void ᜈ(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags |= 128;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool akk(ᜉ.ឋ.ᜁ* flags)
    {
        long isSet = ((*(int*)flags & 0x80) != 0) ? 1 : 0;
        return isSet != 0;
    }

    /// <summary>
    /// 12 is 0x4 | 0x8; akl tests the same two bits and is true if either one is set.
    /// </summary>
    internal static unsafe void ᜉ(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags |= 12;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool akl(ᜉ.ឋ.ᜁ* flags)
    {
        return akn(flags, 12u);
    }

    /// <summary>
    /// 60 is 0x3C, so bits 0x4 through 0x20 are set; akm is true if any of them is set.
    /// </summary>
    internal static unsafe void ᜊ(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags |= 60;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool akm(ᜉ.ឋ.ᜁ* flags)
    {
        return akn(flags, 60u);
    }

    /// <summary>
    /// 78 is 0x4E, which sets bits 0x2, 0x4, 0x8 and 0x40.
    /// </summary>
    internal static unsafe void ᜋ(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags |= 78;
    }

    internal static unsafe void ᜌ(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags |= 0x22;
    }

    internal static unsafe void ᜍ(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags |= 0x26;
    }

    internal static unsafe void ᜎ(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags |= 0x2A;
    }

    internal static unsafe void ᜏ(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags |= 0x3E;
    }

    internal static unsafe void ᜐ(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags |= 3;
    }

    internal static unsafe void ᜑ(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags |= 0x82;
    }

    /// <summary>
    /// Sets the same bits as ᜐ; mr and ms likewise set the same bits as ᜍ and ᜌ.
    /// </summary>
    internal static unsafe void mq(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags |= 3;
    }

    internal static unsafe void mr(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags |= 0x26;
    }

    internal static unsafe void ms(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags |= 0x22;
    }

    internal static unsafe ᜉ.ឋ.ᜁ* agw(ᜉ.ឋ.ᜁ* flags)
    {
        *(int*)flags = 0;
        return flags;
    }

    /// <summary>
    /// Replaces the whole word with the value, reinterpreting its bits as int, and returns the
    /// pointer for chaining.
    /// </summary>
    internal static unsafe ᜉ.ឋ.ᜁ* ᜀ(ᜉ.ឋ.ᜁ* flags, uint value)
    {
        *(int*)flags = (int)value;
        return flags;
    }

    internal static unsafe ᜉ.ឋ.ᜁ* ᜀ(ᜉ.ឋ.ᜁ* flags, uint* value)
    {
        *(int*)flags = *(int*)value;
        return flags;
    }

    internal static unsafe uint akp(ᜉ.ឋ.ᜁ* flags, uint* value)
    {
        // Returns only the bits set in both words, so 0x26 with 0x22 gives 0x22.
        return (uint)(*(int*)flags & *(int*)value);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool akq(ᜉ.ឋ.ᜁ* flags, uint* value)
    {
        // Compares whole words, so any extra or missing bit makes the result false.
        long isEqual = (*(int*)flags == *(int*)value) ? 1 : 0;
        return isEqual != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool akn(ᜉ.ឋ.ᜁ* flags, uint mask)
    {
        long isSet = ((*(int*)flags & (int)mask) != 0) ? 1 : 0;
        return isSet != 0;
    }

    internal static unsafe void ako(ᜉ.ឋ.ᜁ* flags, uint mask)
    {
        *(int*)flags |= (int)mask;
    }

    /// <summary>
    /// Merges the other word's set bits into this one; bits are never cleared here.
    /// </summary>
    internal static unsafe void afd(ᜉ.ឋ.ᜁ* flags, ᜉ.ឋ.ᜁ* other)
    {
        *(int*)flags |= *(int*)other;
    }

    internal static unsafe uint ᜀ(ᜉ.ឋ* state, uint index)
    {
        // Reads 4-byte slot number index from offset 3124, so index 2 reads offset 3132.
        return (uint)(*(int*)((byte*)state + 3124L + (index * 4)));
    }

    internal static unsafe uint ᜁ(ᜉ.ឋ* state, uint index)
    {
        // The index is shifted by 12 slots past offset 3148, so index 1 reads offset 3148 + 13 * 4
        // = 3200.
        return (uint)(*(int*)((byte*)state + 3148L + ((index + 12) * 4)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool akr(ᜉ.ឋ* state, uint index)
    {
        // Reads one byte at offset 3220 + index + 12, so index 0 reads offset 3232; any nonzero
        // byte counts as true.
        return *((byte*)state + 3220L + (index + 12)) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool agy(ᜉ.ឋ* state)
    {
        int match;
        // 1596 + 60 * 4 is offset 1836; both conditions must hold for the result to be true.
        if (!akr(state, 0u) && *(int*)((byte*)state + 1596 + 60 * sizeof(int)) == 0x4000_0000)
        {
            match = 1;
        }
        else
        {
            match = 0;
        }

        return match != 0;
    }

    internal static unsafe void ᜀ(ᜉ.ឋ* state, uint packed, int targetId)
    {
        // Skips the call when the target id equals the id stored at offset 4. Otherwise the high
        // and low 16 bits of packed are passed separately, so 0x00030004 becomes 3 and 4.
        if (targetId != *(int*)((byte*)state + 4))
        {
            ᜀ(state, targetId, packed >> 16 & 0xFFFF, packed & 0xFFFF);
        }
    }

    internal static unsafe void ahe(ᜉ.ឋ* state)
    {
        ᜀ((ᜉ.ដ*)((byte*)state + 1892L));
        // Clears bit 0x4000 of the flag word at 1880 before the mode check below.
        ᜋ((ᜉ.ឋ.ᜀ*)((byte*)state + 1880L));
        if (ᜍ((ᜉ.az*)((byte*)state + 1876L)))
        {
            ᜌ(state);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ahf(ᜉ.ឋ* state)
    {
        return ait(aha(state));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ahj(ᜉ.ឋ* state)
    {
        ags((ᜉ.ឋ.ᜀ*)((byte*)state + 1880L));
        // ags runs on the flag word first, so ᜋ(state) sees the word after that change.
        return ᜋ(state);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ᜃ(ᜉ.ឋ* state)
    {
        int isZero;
        // True exactly when ahb returns 0.
        if (ahb(state) == 0)
        {
            isZero = 1;
        }
        else
        {
            isZero = 0;
        }

        return isZero != 0;
    }

    internal static unsafe void ahk(ᜉ.ឋ* state)
    {
        aas((ᜇ.aj*)((byte*)state + 3120L), qb());
    }

    internal static unsafe void aks(ᜉ.ឋ* state, uint value)
    {
        // Same as the three-argument overload below with a null source.
        ala(state, 0, value);
    }

    internal static unsafe void ᜀ(ᜉ.ឋ* state, g* source, uint value)
    {
        ala(state, source, value);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ᜄ(ᜉ.ឋ* state)
    {
        // The int at offset 2432 is reinterpreted as the ᜉ.ឍ.ᜀ enum before the call.
        return anc(state, (ᜉ.ឍ.ᜀ)(*(int*)((byte*)state + 2432)));
    }

    /// <summary>
    /// aha, ahg, ahl and aky each forward to a different accessor on the same ᜉ.ង region at offset
    /// 2092.
    /// </summary>
    internal static unsafe ᜉ.bc* aha(ᜉ.ឋ* state)
    {
        return agg((ᜉ.ង*)((byte*)state + 2092L));
    }

    internal static unsafe ᜉ.bc* ahg(ᜉ.ឋ* state)
    {
        return agl((ᜉ.ង*)((byte*)state + 2092L));
    }

    internal static unsafe ᜉ.bc* ahl(ᜉ.ឋ* state)
    {
        return agr((ᜉ.ង*)((byte*)state + 2092L));
    }

    internal static unsafe ᜉ.bc* aky(ᜉ.ឋ* state)
    {
        return ajb((ᜉ.ង*)((byte*)state + 2092L));
    }

    internal static unsafe void ᜀ(ᜉ.ឋ* state, [MarshalAs(UnmanagedType.U1)] bool enable)
    {
        ᜀ((ᜉ.ង*)((byte*)state + 2092L), enable);
    }

    internal static unsafe void alb(ᜉ.ឋ* state)
    {
        // Treats the start of the state block as a ᜅ.y, then feeds the ᜏ result from the region at
        // 1876 into the ᜅ.w at 1848.
        ᜇ((ᜅ.y*)state);
        ᜀ((ᜅ.w*)((byte*)state + 1848L), ᜏ((ᜉ.az*)((byte*)state + 1876L)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ᜆ(ᜉ.ឋ* state)
    {
        // Passes the flag word at 1880 reinterpreted as a uint pointer.
        return us((ᜅ.y*)state, (uint*)((byte*)state + 1880L));
    }

    /// <summary>
    /// Pre-increments in place and returns the new value, so a counter holding 4 becomes 5 and 5 is
    /// returned.
    /// </summary>
    internal static unsafe ᜉ.ឋ.ᜃ ᜀ(ᜉ.ឋ.ᜃ* counter)
    {
        *(int*)counter = *(int*)counter + 1;
        return (ᜉ.ឋ.ᜃ)(*(int*)counter);
    }

    internal static unsafe ᜉ.ឋ* acl(b* host)
    {
        // Both this getter and the setter below pass 0 as the second argument.
        return atc(host, 0);
    }

    internal static unsafe void ᜀ(b* host, ᜉ.ឋ* state)
    {
        ᜀ(host, 0, state);
    }

    internal static unsafe int ᜀ(ᜉ.ឋ* state, int address)
    {
        // The int argument is reinterpreted as a pointer to a message whose sender id is at offset
        // 0, with further ints at offsets 8 and 12.
        ᝈ* message = (ᝈ*)address;
        int result = 0;
        if (message != null)
        {
            uint extra = 0;
            // A zero sender id is still forwarded, with extra left at 0.
            if (*(int*)message != 0)
            {
                // Messages from this state's own id (offset 4) are dropped without forwarding.
                if (*(int*)message == *(int*)((byte*)state + 4))
                    return result;
                // The int at message offset 12 is forwarded only when the sender matches the id
                // obtained from the ᜅ.t at offset 12.
                if (*(int*)message == (int)ᜀ((ᜅ.t*)((byte*)state + 12)))
                {
                    extra = (uint)(*(int*)((byte*)message + 12));
                }
            }

            ᜀ(state, *(int*)message, (uint)(*(int*)((byte*)message + 8)), extra);
        }

        // Every path returns 0; a null message forwards nothing.
        return result;
    }

    internal static unsafe void ald(ᜉ.ឋ* state)
    {
        if (ᜍ((ᜉ.az*)((byte*)state + 1876L)))
        {
            // While either int at 28 or 60 is nonzero, the only action is clearing a nonzero aes
            // value and recomputing.
            if (*(int*)((byte*)state + 28) != 0 || *(int*)((byte*)state + 60) != 0)
            {
                if (aes((ᜉ.ឃ*)((byte*)state + 2092L)) != 0u)
                {
                    ᜀ((ᜉ.ឃ*)((byte*)state + 2092L), 0u);
                    aln(state);
                    agx(state);
                    ᜀ((ᜉ.ឋ.ᜁ*)((byte*)state + 1884L));
                }
            }
            else
            {
                // The value is captured before the ᜉ call so the re-read after it can detect
                // whether that call changed offset 456.
                uint current = (uint)(*(int*)((byte*)state + 456));
                if (!ᜉ((ᜅ.t*)((byte*)state + 12)) || *(int*)((byte*)state + 456) != (int)current)
                {
                    // Reset path: the three fields of the region at 2092 are zeroed, and bit 1 is
                    // set in the flag word at 1884.
                    ᜀ((ᜉ.ឃ*)((byte*)state + 2092L), 0u);
                    ᜀ((ᜉ.ឃ*)((byte*)state + 2092L), 0);
                    ᜁ((ᜉ.ឃ*)((byte*)state + 2092L), 0);
                    ᜁ((ᜉ.ឋ.ᜁ*)((byte*)state + 1884L));
                }
                else
                {
                    // Returns early when aes already equals the int at 480, so nothing is
                    // recomputed.
                    if ((int)aes((ᜉ.ឃ*)((byte*)state + 2092L)) == *(int*)((byte*)state + 480))
                        return;
                    ᜀ((ᜉ.ឃ*)((byte*)state + 2092L), (uint)(*(int*)((byte*)state + 480)));
                    if (aes((ᜉ.ឃ*)((byte*)state + 2092L)) != 0u && aes((ᜉ.ឃ*)((byte*)state + 2092L)) <= aeq((ᜉ.ឃ*)((byte*)state + 2092L)))
                    {
                        // aes is treated as a 1-based index into 52-byte records starting at aep,
                        // so a count of 3 selects the record at byte offset 104.
                        ᜉ.ក* entry = (ᜉ.ក*)((byte*)aep((ᜉ.ឃ*)((byte*)state + 2092L)) + (int)(aes((ᜉ.ឃ*)((byte*)state + 2092L)) * 52u) - 52);
                        ᜁ((ᜉ.ឃ*)((byte*)state + 2092L), *(int*)entry);
                        // The second value is the record's first int minus its int at offset 12.
                        ᜀ((ᜉ.ឃ*)((byte*)state + 2092L), *(int*)entry - *(int*)((byte*)entry + 12));
                    }
                    else
                    {
                        ᜀ((ᜉ.ឃ*)((byte*)state + 2092L), 0u);
                        ᜀ((ᜉ.ឃ*)((byte*)state + 2092L), 0);
                        ᜁ((ᜉ.ឃ*)((byte*)state + 2092L), 0);
                        ᜁ((ᜉ.ឋ.ᜁ*)((byte*)state + 1884L));
                        // An index of 0, or one above aeq, takes the same reset path as above and
                        // skips the recompute.
                        return;
                    }

                    aln(state);
                    agx(state);
                    ᜀ((ᜉ.ឋ.ᜁ*)((byte*)state + 1884L));
                }
            }
        }
        else if (!ajs((ᜉ.ឋ.ᜀ*)((byte*)state + 1880L)) && !ᜎ(state))
        {
            if (ᜁ((ᜅ.t*)((byte*)state + 12)))
            {
                // Sets bits 0x4 and 0x8 in the word at 1884; the branch below sets bit 0x80.
                ᜉ((ᜉ.ឋ.ᜁ*)((byte*)state + 1884L));
            }

            if (aeg((ᜉ.គ*)((byte*)state + 2124L)) != 0u)
            {
                ᜈ((ᜉ.ឋ.ᜁ*)((byte*)state + 1884L));
            }
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ᜀ(ᜉ.ឋ* state, b* target)
    {
        bool result = true;
        // The int at 1888 holds the current target pointer, stored as an int; 0 means no target.
        if (*(int*)((byte*)state + 1888) != 0)
        {
            if (*(int*)((byte*)state + 1888) == (int)target)
            {
                // Re-selecting the same target only checks acu: when acu gives 0 the target is
                // dropped, 2084 is set to 1 and false is returned.
                if (acu(*(int*)((byte*)state + 1888)) == 0)
                {
                    *(int*)((byte*)state + 1888) = 0;
                    *(int*)((byte*)state + 2084) = 1;
                    result = false;
                }

                return result;
            }

            // A different, already stored target triggers the call with 1043 and this state's id
            // before it is replaced.
            ᜀ(state, 1043u, 0u, *(int*)((byte*)state + 4), 0);
        }

        // A null target skips acu and is stored, which clears the slot, and true is returned.
        if (target != null && acu(target) == 0)
        {
            *(int*)((byte*)state + 1888) = 0;
            *(int*)((byte*)state + 2084) = 1;
            result = false;
        }
        else
        {
            *(int*)((byte*)state + 1888) = (int)target;
            ᜃ(state, true);
        }

        return result;
    }

    internal static unsafe void all(ᜉ.ឋ* state, b* target)
    {
        // Only when the state, viewed as ᜅ.y, passes ᜀ is the target used, and then only if it is
        // non-null and acu is nonzero; otherwise the ᜅ.t at 12 is handled instead.
        if (ᜀ((ᜅ.y*)state))
        {
            if (target != null && acu(target) != 0)
            {
                att(target);
            }
        }
        else
        {
            wu((ᜅ.t*)((byte*)state + 12));
        }
    }

    internal static unsafe void ᜇ(ᜉ.ឋ* state)
    {
        *(int*)((byte*)state + 2428) = ᜀ(ajo((ᜉ.ឋ.ᜀ*)((byte*)state + 1880L)), ᜎ((ᜉ.az*)((byte*)state + 1876L)));
        ᜍ((ᜉ.ឋ.ᜁ*)((byte*)state + 1884L));
    }

    internal static unsafe void ᜀ(ᜉ.ឋ* state, ar* info)
    {
        // Nothing changes when ᜂ accepts the 28-byte info block.
        if (!ᜂ((void*)info, 28u))
        {
            *(int*)((byte*)info + 24) = *(int*)((byte*)info + 24) & -257;
            // A zero or negative value at offset 1276 leaves the info block's offsets 16 and 20 as
            // they were.
            if (*(int*)((byte*)state + 1276) > 0)
            {
                if (ᜍ((ᜉ.az*)((byte*)state + 1876L)))
                {
                    *(int*)((byte*)info + 20) = *(int*)((byte*)state + 1276);
                }
                else
                {
                    *(int*)((byte*)info + 16) = *(int*)((byte*)state + 1276);
                }
            }
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool akv(ᜉ.ឋ* state, uint size, int packed)
    {
        // Zero inputs fall back to defaults: size 0 gives 100, a zero high half gives 10 and a
        // zero low half gives 1. For example, size 0 with packed 0x00050000 stores 100, 5 and 1.
        uint total = ((size == 0) ? 100u : size);
        uint minor;
        uint major;
        long majorValue;
        if ((packed >> 16 & 0xFFFF) != 0)
        {
            majorValue = packed >> 16 & 0xFFFF;
        }
        else
        {
            majorValue = 10;
        }

        major = (uint)majorValue;
        long minorValue;
        if ((packed & 0xFFFF) != 0)
        {
            minorValue = packed & 0xFFFF;
        }
        else
        {
            minorValue = 1;
        }

        minor = (uint)minorValue;
        // The three fields are rewritten and bits 0x22 are set at 1884 only when one of them
        // differs; the method returns true either way.
        if ((uint)(*(int*)((byte*)state + 2368)) != total || (uint)(*(int*)((byte*)state + 2372)) != major || (uint)(*(int*)((byte*)state + 2376)) != minor)
        {
            *(int*)((byte*)state + 2368) = (int)total;
            *(int*)((byte*)state + 2372) = (int)major;
            *(int*)((byte*)state + 2376) = (int)minor;
            ms((ᜉ.ឋ.ᜁ*)((byte*)state + 1884L));
        }

        return true;
    }

    internal static unsafe void ᜉ(ᜉ.ឋ* state)
    {
        uint candidate;
        uint first;
        bool isActive;
        // The ajo result is taken before mt clears bits 0x38, so it can be compared with the value
        // taken after ᜅ or ᜄ may have run.
        bool wasActive = ajo((ᜉ.ឋ.ᜀ*)((byte*)state + 1880L));
        mt((ᜉ.ឋ.ᜀ*)((byte*)state + 1880L));
        first = ᜁ(state, 1u);
        if (first == 0x6000_0000u)
        {
            ᜅ((ᜉ.ឋ.ᜀ*)((byte*)state + 1880L));
        }
        else if (ᜌ((ᜉ.az*)((byte*)state + 1876L)))
        {
            // The second slot is consulted only when ᜌ on the region at 1876 is true; ᜄ runs when
            // the two slots differ and neither equals 0x6000_0000.
            uint second = ᜁ(state, 2u);
            if (second == 0x6000_0000u)
            {
                ᜅ((ᜉ.ឋ.ᜀ*)((byte*)state + 1880L));
            }
            else if (first != second)
            {
                ᜄ((ᜉ.ឋ.ᜀ*)((byte*)state + 1880L));
            }
        }

        isActive = ajo((ᜉ.ឋ.ᜀ*)((byte*)state + 1880L));
        if (isActive)
        {
            first = ᜁ(state, 0u);
            // Starts from 0x30201 and counts up until the value differs from slot 0 of the 3148
            // table and from slots 3 to 5 of the 3124 table. With four values to avoid, at most
            // four steps are needed.
            candidate = 0x30201u;
            while (candidate == first || candidate == ᜀ(state, 3u) || candidate == ᜀ(state, 4u) || candidate == ᜀ(state, 5u))
            {
                candidate++;
            }

            *(int*)((byte*)state + 3124 + (2 * 4)) = (int)candidate;
            *(int*)((byte*)state + 3128) = (int)candidate;
        }

        if (isActive != wasActive)
        {
            if (!isActive)
            {
                // Runs only on the active-to-inactive transition; the 24 bytes cover the six
                // 4-byte slots that ᜀ(state, index) reads from offset 3124.
                ᜀ((void*)((byte*)state + 3124), (void*)((byte*)state + 3196), 24u);
            }
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool aln(ᜉ.ឋ* state)
    {
        // The start and end are saved before the reset calls so the result can report whether the
        // recompute moved either one.
        int oldStart = ᜀ((ᜉ.ង*)((byte*)state + 2092L));
        int oldEnd = ᜁ((ᜉ.ង*)((byte*)state + 2092L));
        int value = 0;
        agk((ᜉ.ង*)((byte*)state + 2092L));
        agq((ᜉ.ង*)((byte*)state + 2092L));
        if (ᜍ((ᜉ.az*)((byte*)state + 1876L)))
        {
            ᜃ((ᜉ.ង*)((byte*)state + 2092L), *(int*)((byte*)state + 1920));
            ᜉ((ᜉ.ង*)((byte*)state + 2092L), *(int*)((byte*)state + 1920));
            // The ឃ-derived values override the defaults from offset 1920 only when aes is
            // nonzero, both ints at 28 and 60 are zero, and ᜁ on the ᜅ.t at 12 is true.
            if (aes((ᜉ.ឃ*)((byte*)state + 2092L)) != 0u && *(int*)((byte*)state + 28) == 0 && *(int*)((byte*)state + 60) == 0 && ᜁ((ᜅ.t*)((byte*)state + 12)))
            {
                value = aer((ᜉ.ឃ*)((byte*)state + 2092L));
                ᜁ((ᜉ.ង*)((byte*)state + 2092L), value);
                ᜇ((ᜉ.ង*)((byte*)state + 2092L), value);
                value = aet((ᜉ.ឃ*)((byte*)state + 2092L));
                ᜃ((ᜉ.ង*)((byte*)state + 2092L), value);
                ᜉ((ᜉ.ង*)((byte*)state + 2092L), value);
            }

            // A nonzero ael shifts both bounds by the agp offset of the same region.
            if (ael((ᜉ.គ*)((byte*)state + 2124L)) != 0u)
            {
                ᜇ((ᜉ.ង*)((byte*)state + 2092L), aem((ᜉ.គ*)((byte*)state + 2124L)) + agp((ᜉ.ង*)((byte*)state + 2092L)));
                ᜉ((ᜉ.ង*)((byte*)state + 2092L), ᜂ((ᜉ.គ*)((byte*)state + 2124L)) + agp((ᜉ.ង*)((byte*)state + 2092L)));
            }

            // Both setters derive their values from the bounds just set, so they must stay after
            // those calls.
            ᜅ((ᜉ.ង*)((byte*)state + 2092L), ᜃ((ᜉ.ង*)((byte*)state + 2092L)) - agp((ᜉ.ង*)((byte*)state + 2092L)));
            ᜋ((ᜉ.ង*)((byte*)state + 2092L), ᜁ((ᜉ.ង*)((byte*)state + 2092L)) - ᜀ((ᜉ.ង*)((byte*)state + 2092L)));
        }

        int result;
        // Returns true when the start or end differs from the values saved at entry, including
        // when the mode check at 1876 was false and only agk and agq ran.
        if (oldStart != ᜀ((ᜉ.ង*)((byte*)state + 2092L)) || oldEnd != ᜁ((ᜉ.ង*)((byte*)state + 2092L)))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return (byte)result != 0;
    }
}
