/*
 * Reads and writes 32-bit bit fields through raw pointers to several structure types, and reads or
 * writes a few fields at fixed byte offsets inside larger structures. Each flag helper treats the
 * pointed-to structure as one Int32: it sets a bit with OR, clears it with AND against the
 * complement, and tests it with AND. ReplaceFlags and SetMasked clear a whole group of bits before
 * writing a value, so only one state in groups such as 5, 10, 704 or 1328 stays set.
 * EvaluateCommand picks one of several checks by command number. The view helpers share fixed
 * offsets: 4, 1288, 1292, 1324 and 1595.
 */
using System;

internal partial class Module1
{
    internal static unsafe void SetFlag4(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags |= 4;
    }

    /// <summary>
    /// Each Clear helper ANDs with the complement of its bit. Here -5 is ~4 (0xFFFFFFFB), so 0x0F
    /// becomes 0x0B and every other bit is kept.
    /// </summary>
    internal static unsafe void ClearFlag4(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags &= -5;
    }

    internal static unsafe void SetFlag8(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags |= 8;
    }

    internal static unsafe void ClearFlag8(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags &= -9;
    }

    internal static unsafe void SetFlag16(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags |= 16;
    }

    internal static unsafe void ClearFlag16(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags &= -17;
    }

    internal static unsafe void SetFlag32(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags |= 32;
    }

    internal static unsafe void ClearFlag32(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags &= -33;
    }

    internal static unsafe void SetFlag64(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags |= 64;
    }

    internal static unsafe void ClearFlag64(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags &= -65;
    }

    internal static unsafe void SetFlag128(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags |= 128;
    }

    internal static unsafe void ClearFlag128(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags &= -129;
    }

    internal static unsafe void SetFlag256(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags |= 256;
    }

    internal static unsafe void ClearFlag256(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags &= -257;
    }

    internal static unsafe void SetFlag512(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags |= 512;
    }

    internal static unsafe void ClearFlag512(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags &= -513;
    }

    internal static unsafe void SetFlag1024(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags |= 1024;
    }

    internal static unsafe void ClearFlag1024(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags &= -1025;
    }

    internal static unsafe void SetFlag2048(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags |= 2048;
    }

    internal static unsafe void ClearFlag2048(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags &= -2049;
    }

    internal static unsafe void SetFlag4096(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags |= 4096;
    }

    internal static unsafe void ClearFlag4096(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags &= -4097;
    }

    internal static unsafe Boolean HasFlags768(ᜈ.ah.ᜁ* flags)
    {
        // 768 combines bits 512 and 256. The result comes from ᜀ and is not computed here.
        return ᜀ(flags, 768u);
    }

    /// <summary>
    /// Zeroes the whole word, not a single bit. It returns the same pointer, so the call can be
    /// chained.
    /// </summary>
    internal static unsafe ᜈ.ah.ᜁ* ResetFlags(ᜈ.ah.ᜁ* flags)
    {
        *(Int32*)flags = 0;
        return flags;
    }

    internal static unsafe Boolean IsKind3(ᜈ.ah* owner, Int32 kind)
    {
        // Only command 3 gives true. EvaluateCommand uses this to return false for 3 before its
        // switch.
        return kind==3 ? (true) : (false);
    }

    internal static unsafe UInt32 QueryRange(ᜈ.ah* owner, Int32 first, Int32 last)
    {
        return ᜀ(owner, 0u, first, last);
    }

    internal static unsafe UInt32 QuerySingle(ᜈ.ah* owner, Int32 index)
    {
        // Passes the same index as both bounds, so a single item is queried as a range of length
        // one.
        return QueryRange(owner, index, index);
    }

    internal static unsafe Boolean CheckState(ᜈ.ah* owner)
    {
        // Reinterprets the owner as ᜅ.y and passes the field at byte offset 1880 as a UInt32
        // pointer.
        return us(((ᜅ.y*)owner), (UInt32*)((byte*)owner + 1880));
    }

    internal static unsafe void Attach(b* target, ᜈ.ah* owner)
    {
        ᜀ(target, 0, owner);
    }

    internal static unsafe Boolean EvaluateCommand(ᜈ.ah* owner, Int32 command)
    {
        var result = false;
        if (!IsKind3(owner, command))
        {
            // Subtracting 1 makes each case label one less than the command. Command 4 lands on
            // case 3, command 31 on case 30, and command 0 gives -1, which falls to default.
            switch (command - 1)
            {
            // Commands 1, 2, 11 to 16, 36 and 37 are sent to ᜃ.
            case 0:
            case 1:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 35:
            case 36:
                result = ᜃ(owner);
                break;
            case 3:
                result = ᜅ(owner);
                break;
            // Commands 21 to 28, 32, 33, 35 and 38 to 41 are sent to ᜄ.
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 31:
            case 32:
            case 34:
            case 37:
            case 38:
            case 39:
            case 40:
                result = ᜄ(owner);
                break;
            // Commands 31 and 34 test the ᜈ.ae word at byte offset 1876 of the owner instead of
            // the owner itself.
            case 30:
            case 33:
                result = ᜀ((ᜈ.ae*)((byte*)owner + 1876));
                break;
            // Every other command goes to ᜂ. Command 3 never reaches this point, because IsKind3
            // returns false for it first.
            default:
                result = ᜂ(owner);
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// yr always runs on the owner. ᜀ is called only when bit 1 of flags is set. The original
    /// pointer is returned either way, so callers cannot tell from the return value which path ran.
    /// </summary>
    internal static unsafe void* Destroy(ᜈ.ah* owner, UInt32 flags)
    {
        yr(owner);
        if (((flags & 1u)!=0u))
        {
            ᜀ(((void*)owner));
        }
        return ((void*)owner);
    }

    internal static unsafe s* NullInstance()
    {
        return null;
    }

    internal static Boolean AlwaysTrue()
    {
        return true;
    }

    internal static unsafe Boolean HasFlag1(ᜅ.ᜮ* flags)
    {
        return (((*(Int32*)flags & 1)!=0)) ? (true) : (false);
    }

    internal static unsafe Boolean HasFlag4(ᜅ.ᜮ* flags)
    {
        return (((*(Int32*)flags & 4)!=0)) ? (true) : (false);
    }

    internal static unsafe void SetFlag16(ᜅ.ᜮ* flags)
    {
        *(Int32*)flags |= 16;
    }

    internal static unsafe Boolean HasFlag16(ᜅ.ᜮ* flags)
    {
        return (((*(Int32*)flags & 16)!=0)) ? (true) : (false);
    }

    internal static unsafe void ClearFlag64(ᜅ.ᜮ* flags)
    {
        *(Int32*)flags &= -65;
    }

    internal static unsafe Boolean HasFlag64(ᜅ.ᜮ* flags)
    {
        return (((*(Int32*)flags & 64)!=0)) ? (true) : (false);
    }

    /// <summary>
    /// 18 is 16 | 2, so bits 16 and 2 are set together in one write.
    /// </summary>
    internal static unsafe void SetFlags18(ᜅ.ᜮ* flags)
    {
        *(Int32*)flags |= 18;
    }

    /// <summary>
    /// 20 is 16 | 4.
    /// </summary>
    internal static unsafe void SetFlags20(ᜅ.ᜮ* flags)
    {
        *(Int32*)flags |= 20;
    }

    /// <summary>
    /// The UInt32 is cast to Int32 and stored unchanged. For example, 0xFFFFFFFF is stored as -1.
    /// </summary>
    internal static unsafe ᜅ.ᜮ* Assign(ᜅ.ᜮ* flags, UInt32 value)
    {
        *(Int32*)flags = ((Int32)(value));
        return flags;
    }

    internal static unsafe ᜅ.ᜮ* Assign(ᜅ.ᜮ* flags, UInt32* value)
    {
        *(Int32*)flags = *(Int32*)value;
        return flags;
    }

    /// <summary>
    /// Passes the first four bytes of the slot to sr, then zeroes them. A repeated call therefore
    /// passes 0 rather than the earlier value.
    /// </summary>
    internal static unsafe void ReleaseAndClear(ᝐ** slot)
    {
        sr(*(Int32*)slot);
        *(Int32*)slot = 0;
    }

    internal static unsafe void ReleaseAndClear(c** slot)
    {
        ᜀ(*(Int32*)slot);
        *(Int32*)slot = 0;
    }

    internal static unsafe void SetFlag1(ᜅ.t.ᜀ* flags)
    {
        *(Int32*)flags |= 1;
    }

    internal static unsafe void ClearFlag1(ᜅ.t.ᜀ* flags)
    {
        *(Int32*)flags &= -2;
    }

    internal static unsafe Boolean HasFlag1(ᜅ.t.ᜀ* flags)
    {
        return (((*(Int32*)flags & 1)!=0)) ? (true) : (false);
    }

    internal static unsafe void ClearFlag32(ᜅ.t.ᜀ* flags)
    {
        *(Int32*)flags &= -33;
    }

    /// <summary>
    /// Enabling sets bit 1 of the word at byte offset 12, but only when the item's first Int32 is
    /// nonzero; otherwise nothing changes. Disabling always clears that bit.
    /// </summary>
    internal static unsafe void SetEnabled(ᜅ.t* item, Boolean enabled)
    {
        if (enabled)
        {
            if (*(Int32*)item != 0)
            {
                SetFlag1((ᜅ.t.ᜀ*)((byte*)item + 12));
            }
        }
        else
        {
            ClearFlag1((ᜅ.t.ᜀ*)((byte*)item + 12));
        }
    }

    internal static unsafe Boolean IsActive(ᜅ.u* state)
    {
        // ᜄ is always called first and ᜃ second, whatever ᜄ returns. The result is true if either
        // one returns true.
        var active = ᜄ(state);
        if (ᜃ(state))
        {
            active = true;
        }
        return active;
    }

    internal static unsafe void ClearFlag16(ᜅ.w* flags)
    {
        *(Int32*)flags &= -17;
    }

    /// <summary>
    /// Clears only bit 16; all other bits keep their values.
    /// </summary>
    internal static unsafe void ResetFlags(ᜅ.w* flags)
    {
        ClearFlag16(flags);
    }

    internal static unsafe void SendCommand(ᜅ.y* view, UInt32 command)
    {
        uh(view, 0, command);
    }

    internal static unsafe Boolean ForwardToHandle(ᜅ.y* view, UInt32 first, UInt32 second, Int32 third, Int32* result)
    {
        return ᜀ(*(Int32*)((byte*)view + 4), first, second, third, result);
    }

    /// <summary>
    /// Splits a packed value into two zero-extended 16-bit halves. For example, 0x00500020 stores
    /// 32 at offset 1288 and 80 at offset 1292.
    /// </summary>
    internal static unsafe void StoreSize(ᜅ.y* view, Int32 size)
    {
        *(Int32*)((byte*)view + 1288) = (((UInt16)(size & 65535)));
        *(Int32*)((byte*)view + 1292) = (((UInt16)((size >> 16) & 65535)));
    }

    internal static unsafe void SendDefaultCommand(ᜅ.y* view)
    {
        SendCommand(view, 389u);
    }

    internal static unsafe void SendDefaultCommandIfActive(ᜅ.y* view)
    {
        // Checks the ᜅ.u state at offset 1324. When it is active, the byte at offset 1595 is set
        // to 1 before command 389 is sent; SendDefaultCommand sends 389 without writing that byte.
        if (IsActive((ᜅ.u*)((byte*)view + 1324)))
        {
            *(sbyte*)((byte*)view + 1595) = 1;
            SendCommand(view, 389u);
        }
    }

    /// <summary>
    /// After calling ᜊ, the first two bounds fields (offsets 0 and 4) are set to 0, and the stored
    /// sizes at 1288 and 1292 are copied into offsets 8 and 12.
    /// </summary>
    internal static unsafe void FillBounds(ᜅ.y* view, g* bounds)
    {
        ᜊ(view);
        *(Int32*)((byte*)bounds + 4) = 0;
        *(Int32*)bounds = 0;
        *(Int32*)((byte*)bounds + 8) = *(Int32*)((byte*)view + 1288);
        *(Int32*)((byte*)bounds + 12) = *(Int32*)((byte*)view + 1292);
    }

    internal static unsafe void Register(ᜅ.y* view, ᝋ* item)
    {
        ᜀ(0, *(Int32*)((byte*)view + 4), item, 1u);
    }

    internal static unsafe Boolean Contains(ᜅ.y* view, b* item)
    {
        // A null item gives false. A pointer whose 32-bit value equals the handle at offset 4
        // gives true without calling atu. Otherwise the result is whether atu returns nonzero.
        return (((item!=null) && ((((Int32)item)==*(Int32*)((byte*)view + 4)) || atu(*(Int32*)((byte*)view + 4), item)!=0))) ? (true) : (false);
    }

    internal static unsafe void ReleaseHandle(ᜅ.y* view)
    {
        ᜄ(*(Int32*)((byte*)view + 4));
    }

    internal static UInt32 MapIndexToCommand(UInt32 index)
    {
        // Index 1 maps to 21 and index 5 to 25. Index 0 gives 20, because UInt32 arithmetic adds
        // 21 before subtracting 1.
        return index + 21 - 1;
    }

    internal static UInt32 MapStyleToCommand(UInt32 style)
    {
        // Uses exact equality, so a value combining both style bits, or any other value, maps to
        // 0.
        return (style == 0x1000000) ? (40u) : (style == 0x0100) ? (41u) : (0u);
    }

    internal static UInt32 MapIndexToSecondaryCommand(UInt32 index)
    {
        // Index 1 maps to 25 and index 4 to 28.
        return index + 25 - 1;
    }

    internal static unsafe void SetFlag2(ᜈ.ae* flags)
    {
        *(Int32*)flags |= 2;
    }

    internal static unsafe Boolean HasFlag2(ᜈ.ae* flags)
    {
        return (((*(Int32*)flags & 2)!=0)) ? (true) : (false);
    }

    internal static unsafe void SetFlag4(ᜈ.ae* flags)
    {
        *(Int32*)flags |= 4;
    }

    internal static unsafe Boolean HasFlag4(ᜈ.ae* flags)
    {
        return (((*(Int32*)flags & 4)!=0)) ? (true) : (false);
    }

    internal static unsafe Boolean HasFlag8(ᜈ.ae* flags)
    {
        return (((*(Int32*)flags & 8)!=0)) ? (true) : (false);
    }

    internal static unsafe void SetFlag16(ᜈ.ae* flags)
    {
        *(Int32*)flags |= 16;
    }

    internal static unsafe Boolean HasFlag32(ᜈ.ae* flags)
    {
        return (((*(Int32*)flags & 32)!=0)) ? (true) : (false);
    }

    internal static unsafe Boolean HasFlag64(ᜈ.ae* flags)
    {
        return (((*(Int32*)flags & 64)!=0)) ? (true) : (false);
    }

    internal static unsafe void SetFlag128(ᜈ.ae* flags)
    {
        *(Int32*)flags |= 128;
    }

    internal static unsafe Boolean HasFlag128(ᜈ.ae* flags)
    {
        return (((*(Int32*)flags & 128)!=0)) ? (true) : (false);
    }

    internal static unsafe Boolean HasFlag256(ᜈ.ae* flags)
    {
        return (((*(Int32*)flags & 256)!=0)) ? (true) : (false);
    }

    internal static unsafe Boolean HasFlag512(ᜈ.ae* flags)
    {
        return (((*(Int32*)flags & 512)!=0)) ? (true) : (false);
    }

    internal static unsafe Boolean HasFlag1024(ᜈ.ae* flags)
    {
        return (((*(Int32*)flags & 1024)!=0)) ? (true) : (false);
    }

    internal static unsafe void SetFlag2048(ᜈ.ae* flags)
    {
        *(Int32*)flags |= 2048;
    }

    internal static unsafe void ClearFlag2048(ᜈ.ae* flags)
    {
        *(Int32*)flags &= -2049;
    }

    internal static unsafe Boolean HasFlags5(ᜈ.ae* flags)
    {
        return ᜀ(flags, 5u);
    }

    internal static unsafe Boolean HasFlags10(ᜈ.ae* flags)
    {
        return ᜀ(flags, 10u);
    }

    /// <summary>
    /// 1312 is 1024 | 256 | 32. It is the group 1328 without bit 16.
    /// </summary>
    internal static unsafe Boolean HasFlags1312(ᜈ.ae* flags)
    {
        return ᜀ(flags, 1312u);
    }

    internal static unsafe Boolean HasFlags1328(ᜈ.ae* flags)
    {
        return ᜀ(flags, 1328u);
    }

    internal static unsafe void SetMasked1328(ᜈ.ae* flags, UInt32 value)
    {
        // Only bits inside 1328 (1024, 256, 32 and 16) are changed. Value bits outside the mask
        // are dropped by SetMasked.
        SetMasked(flags, 1328u, value);
    }

    internal static unsafe Boolean HasFlags704(ᜈ.ae* flags)
    {
        return ᜀ(flags, 704u);
    }

    internal static unsafe void KeepLowBits(ᜈ.ae* flags)
    {
        *(Int32*)flags &= 4095;
    }

    internal static unsafe Boolean HasFlags288(ᜈ.ae* flags)
    {
        return ᜀ(flags, 288u);
    }

    internal static unsafe Boolean HasFlags48(ᜈ.ae* flags)
    {
        return ᜀ(flags, 48u);
    }

    internal static unsafe void SetFlags5To1(ᜈ.ae* flags)
    {
        // Clears bits 4 and 1, then sets bit 1. For example, 6 becomes 2 after the clear and 3
        // after the OR.
        ReplaceFlags(flags, 5u, 1u);
    }

    internal static unsafe void SetFlags5To4(ᜈ.ae* flags)
    {
        ReplaceFlags(flags, 5u, 4u);
    }

    internal static unsafe void SetFlags10To8(ᜈ.ae* flags)
    {
        ReplaceFlags(flags, 10u, 8u);
    }

    internal static unsafe void SetFlags10To2(ᜈ.ae* flags)
    {
        ReplaceFlags(flags, 10u, 2u);
    }

    internal static unsafe void SetFlags1328To16(ᜈ.ae* flags)
    {
        ReplaceFlags(flags, 1328u, 16u);
    }

    internal static unsafe void SetFlags1328To32(ᜈ.ae* flags)
    {
        ReplaceFlags(flags, 1328u, 32u);
    }

    internal static unsafe void SetFlags1328To256(ᜈ.ae* flags)
    {
        ReplaceFlags(flags, 1328u, 256u);
    }

    internal static unsafe void SetFlags1328To1024(ᜈ.ae* flags)
    {
        ReplaceFlags(flags, 1328u, 1024u);
    }

    internal static unsafe void SetFlags704To64(ᜈ.ae* flags)
    {
        // 704 is 512 | 128 | 64, so exactly one of the three remains set afterwards.
        ReplaceFlags(flags, 704u, 64u);
    }

    internal static unsafe void SetFlags704To128(ᜈ.ae* flags)
    {
        ReplaceFlags(flags, 704u, 128u);
    }

    internal static unsafe void SetFlags704To512(ᜈ.ae* flags)
    {
        ReplaceFlags(flags, 704u, 512u);
    }

    internal static unsafe ᜈ.ae* Assign(ᜈ.ae* flags, ᜈ.ae* source)
    {
        *(Int32*)flags = *(Int32*)source;
        return flags;
    }

    internal static unsafe ᜈ.ae* Assign(ᜈ.ae* flags, UInt32* value)
    {
        *(Int32*)flags = *(Int32*)value;
        return flags;
    }

    internal static unsafe UInt32 Difference(ᜈ.ae* flags, ᜈ.ae* other)
    {
        // XOR leaves set exactly the bits where the two words differ, so 0 means they are equal.
        return (UInt32)(*(Int32*)flags ^ *(Int32*)other);
    }

    internal static unsafe Boolean IsEqual(ᜈ.ae* flags, UInt32* value)
    {
        return ((*(Int32*)flags == *(Int32*)value)) ? (true) : (false);
    }

    internal static unsafe Boolean IsNotEqual(ᜈ.ae* flags, ᜈ.ae* other)
    {
        return ((*(Int32*)flags != *(Int32*)other)) ? (true) : (false);
    }

    internal static unsafe Boolean IsNotEqual(ᜈ.ae* flags, UInt32* value)
    {
        return ((*(Int32*)flags != *(Int32*)value)) ? (true) : (false);
    }

    internal static unsafe UInt32 ToUInt32(ᜈ.ae* flags)
    {
        return (UInt32)(*(Int32*)flags);
    }

    /// <summary>
    /// Every bit of the mask must be set. A mask of 0 always gives true.
    /// </summary>
    internal static unsafe Boolean HasAllFlags(ᜈ.ae* flags, UInt32 mask)
    {
        return (((*(Int32*)flags & ((Int32)(mask)))==((Int32)(mask))));
    }

    internal static unsafe void ReplaceFlags(ᜈ.ae* flags, UInt32 mask, UInt32 value)
    {
        *(Int32*)flags = (*(Int32*)flags & ~((Int32)(mask))) | ((Int32)(value));
    }

    internal static unsafe void SetMasked(ᜈ.ae* flags, UInt32 mask, UInt32 value)
    {
        *(Int32*)flags = (*(Int32*)flags & ~((Int32)(mask))) | ((Int32)(((value) & (mask))));
    }

    internal static unsafe void SetFlag2(ᜈ.ag.ᜀ* flags, Boolean value)
    {
        if (value)
        {
            *(Int32*)flags |= 2;
        }
        else
        {
            *(Int32*)flags &= -3;
        }
    }

    internal static unsafe Boolean HasFlag4(ᜈ.ag.ᜀ* flags)
    {
        return (((*(Int32*)flags & 4)!=0)) ? (true) : (false);
    }

    internal static unsafe Boolean HasFlag8(ᜈ.ag.ᜀ* flags)
    {
        return (((*(Int32*)flags & 8)!=0)) ? (true) : (false);
    }

    internal static unsafe void SetFlag32(ᜈ.ag.ᜀ* flags, Boolean value)
    {
        if (value)
        {
            *(Int32*)flags |= 32;
        }
        else
        {
            *(Int32*)flags &= -33;
        }
    }

    internal static unsafe void SetFlag256(ᜈ.ag.ᜀ* flags, Boolean value)
    {
        if (value)
        {
            *(Int32*)flags |= 256;
        }
        else
        {
            *(Int32*)flags &= -257;
        }
    }

    internal static unsafe Boolean HasFlags9(ᜈ.ag.ᜀ* flags)
    {
        // Requires both bit 1 and bit 8. A word holding only 1 gives false.
        return HasAllFlags(flags, 9u);
    }

    internal static unsafe Boolean IsReady(ᜈ.ag.ᜀ* flags)
    {
        return HasFlags9(flags);
    }

    internal static unsafe UInt32 Intersect(ᜈ.ag.ᜀ* flags, ᜈ.ag.ᜀ* other)
    {
        // Returns the bits set in both words; 0 means they share no bits.
        return (UInt32)(*(Int32*)flags & *(Int32*)other);
    }

    internal static unsafe Boolean IsEqual(ᜈ.ag.ᜀ* flags, UInt32* value)
    {
        return ((*(Int32*)flags == *(Int32*)value)) ? (true) : (false);
    }

    internal static unsafe Boolean HasAllFlags(ᜈ.ag.ᜀ* flags, UInt32 mask)
    {
        return (((*(Int32*)flags & ((Int32)(mask)))==((Int32)(mask))));
    }

    internal static unsafe void SetFlag1(ᜈ.ag.ᜁ* flags)
    {
        *(Int32*)flags |= 1;
    }

    internal static unsafe void ClearFlag1(ᜈ.ag.ᜁ* flags)
    {
        *(Int32*)flags &= -2;
    }

    internal static unsafe Boolean HasFlag1(ᜈ.ag.ᜁ* flags)
    {
        return (((*(Int32*)flags & 1)!=0)) ? (true) : (false);
    }

    internal static unsafe void AssignFlag2(ᜈ.ag.ᜁ* flags)
    {
        *(Int32*)flags = 2;
    }

    internal static unsafe Boolean HasFlag2(ᜈ.ag.ᜁ* flags)
    {
        return (((*(Int32*)flags & 2)!=0)) ? (true) : (false);
    }

    internal static unsafe void ClearFlag4(ᜈ.ag.ᜁ* flags)
    {
        *(Int32*)flags &= -5;
    }

    internal static unsafe Boolean HasFlag4(ᜈ.ag.ᜁ* flags)
    {
        return (((*(Int32*)flags & 4)!=0)) ? (true) : (false);
    }

    internal static unsafe void AssignFlags6(ᜈ.ag.ᜁ* flags)
    {
        *(Int32*)flags = 6;
    }

    internal static unsafe Boolean HasAnyOf3(ᜈ.ag.ᜁ* flags)
    {
        // True if bit 1 or bit 2 is set, unlike HasAllFlags, which needs every bit.
        return HasAnyFlag(flags, 3u);
    }

    internal static unsafe Boolean HasAnyOf7(ᜈ.ag.ᜁ* flags)
    {
        return HasAnyFlag(flags, 7u);
    }

    internal static unsafe Boolean IsNotEqual(ᜈ.ag.ᜁ* flags, UInt32* value)
    {
        return ((*(Int32*)flags != *(Int32*)value)) ? (true) : (false);
    }

    internal static unsafe Boolean HasAnyFlag(ᜈ.ag.ᜁ* flags, UInt32 mask)
    {
        // Any shared bit gives true. A mask of 0 always gives false.
        return (((*(Int32*)flags & ((Int32)(mask))))!=0);
    }

    internal static unsafe void ClearFlag1(ᜈ.ah.ᜀ* flags)
    {
        *(Int32*)flags &= -2;
    }

    internal static unsafe Boolean HasFlag1(ᜈ.ah.ᜀ* flags)
    {
        return (((*(Int32*)flags & 1)!=0)) ? (true) : (false);
    }

    internal static unsafe void SetFlag2(ᜈ.ah.ᜀ* flags)
    {
        *(Int32*)flags |= 2;
    }

    internal static unsafe void ClearFlag2(ᜈ.ah.ᜀ* flags)
    {
        *(Int32*)flags &= -3;
    }

    internal static unsafe void SetFlag8(ᜈ.ah.ᜀ* flags)
    {
        *(Int32*)flags |= 8;
    }

    internal static unsafe Boolean HasFlag8(ᜈ.ah.ᜀ* flags)
    {
        return (((*(Int32*)flags & 8)!=0)) ? (true) : (false);
    }

    internal static unsafe void SetFlag32(ᜈ.ah.ᜀ* flags)
    {
        *(Int32*)flags |= 32;
    }

    internal static unsafe Boolean HasFlag32(ᜈ.ah.ᜀ* flags)
    {
        return (((*(Int32*)flags & 32)!=0)) ? (true) : (false);
    }

    internal static unsafe void ClearFlag64(ᜈ.ah.ᜀ* flags)
    {
        *(Int32*)flags &= -65;
    }
}
