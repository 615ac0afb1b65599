/*
 * Bit and offset helpers that read and write native structures through raw pointers, treating each
 * flags value as the 32-bit integer stored at the pointer's address. Flag helpers test, set, clear
 * or replace bits, and the Select helpers use SetFormatMasked to clear a group of bits before
 * setting one member of it. Accessor helpers reach fields at fixed byte offsets: an Item's state
 * word at 8, a Selection's node range at 28, a Paragraph's selection at 32 and its two 12-byte
 * items at 201, so every offset here has to match the native layouts. Init, Clear and Release
 * helpers pass whole byte spans to FillMemory with value 0, and InitFrame then sets one field to
 * -1.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Every bool result in this class is marshaled as a single byte (U1) for native callers. This
	/// test reads the whole 32-bit word and checks bit value 4.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasFormat4(Native.FormatFlags* flags)
	{
		return (*(int*)flags & 4) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasFormat8(Native.FormatFlags* flags)
	{
		return (*(int*)flags & 8) != 0;
	}

	/// <summary>
	/// ORs in bit 32 and leaves all other bits as they were, so a second call changes nothing.
	/// </summary>
	internal static unsafe void SetFormat32(Native.FormatFlags* flags)
	{
		*(int*)flags |= 32;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasFormat32(Native.FormatFlags* flags)
	{
		return (*(int*)flags & 0x20) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasFormat64(Native.FormatFlags* flags)
	{
		return (*(int*)flags & 0x40) != 0;
	}

	internal static unsafe void SetFormat128(Native.FormatFlags* flags)
	{
		*(int*)flags |= 128;
	}

	internal static unsafe void SetFormat256(Native.FormatFlags* flags)
	{
		*(int*)flags |= 256;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasFormat256(Native.FormatFlags* flags)
	{
		return (*(int*)flags & 0x100) != 0;
	}

	/// <summary>
	/// Sets 1024 on its own; unlike SelectFormat1024, it does not clear 32 first.
	/// </summary>
	internal static unsafe void SetFormat1024(Native.FormatFlags* flags)
	{
		*(int*)flags |= 1024;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasFormat2048(Native.FormatFlags* flags)
	{
		return (*(int*)flags & 0x800) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasFormat16384(Native.FormatFlags* flags)
	{
		return (*(int*)flags & 0x4000) != 0;
	}

	internal static unsafe void SetFormat65536(Native.FormatFlags* flags)
	{
		*(int*)flags |= 65536;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasFormat65536(Native.FormatFlags* flags)
	{
		return (*(int*)flags & 0x10000) != 0;
	}

	/// <summary>
	/// Sets 131072 without clearing 65536, so both bits of the 0x30000 pair can end up set;
	/// SelectFormat131072 clears the pair first.
	/// </summary>
	internal static unsafe void SetFormat131072(Native.FormatFlags* flags)
	{
		*(int*)flags |= 131072;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasFormat131072(Native.FormatFlags* flags)
	{
		return (*(int*)flags & 0x20000) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasFormat262144(Native.FormatFlags* flags)
	{
		return (*(int*)flags & 0x40000) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasFormat524288(Native.FormatFlags* flags)
	{
		return (*(int*)flags & 0x80000) != 0;
	}

	/// <summary>
	/// ORs in 14, which is the three bits 2, 4 and 8 together, in one step.
	/// </summary>
	internal static unsafe void SetFormat14(Native.FormatFlags* flags)
	{
		*(int*)flags |= 14;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasAnyFormat14(Native.FormatFlags* flags)
	{
		// Passes HasAnyFormat the same three-bit mask 14 that SetFormat14 sets.
		return HasAnyFormat(flags, 14u);
	}

	/// <summary>
	/// -196609 is the two's-complement form of ~196608, so the AND clears bits 65536 and 131072
	/// (196608 = 0x30000) and keeps every other bit.
	/// </summary>
	internal static unsafe void ClearFormat196608(Native.FormatFlags* flags)
	{
		*(int*)flags &= -196609;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasAnyFormat196608(Native.FormatFlags* flags)
	{
		return HasAnyFormat(flags, 196608u);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasAllFormat196608(Native.FormatFlags* flags)
	{
		// Through HasAllFormat this is true only when both 65536 and 131072 are set; either bit
		// alone gives false.
		return HasAllFormat(flags, 196608u);
	}

	/// <summary>
	/// -1057 equals ~1056, so this clears bits 32 and 1024, the pair that SelectFormat32 and
	/// SelectFormat1024 choose between.
	/// </summary>
	internal static unsafe void ClearFormat1056(Native.FormatFlags* flags)
	{
		*(int*)flags &= -1057;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasAnyFormat1056(Native.FormatFlags* flags)
	{
		return HasAnyFormat(flags, 1056u);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasAnyFormat16640(Native.FormatFlags* flags)
	{
		// 16640 is 16384 | 256. HasFormatMask16640 below passes the same mask, so the two give the
		// same answer.
		return HasAnyFormat(flags, 16640u);
	}

	/// <summary>
	/// -16769 equals ~16768, clearing bits 128, 256 and 16384, the group used by SelectFormat128,
	/// SelectFormat256 and SelectFormat16384.
	/// </summary>
	internal static unsafe void ClearFormat16768(Native.FormatFlags* flags)
	{
		*(int*)flags &= -16769;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasAnyFormat16768(Native.FormatFlags* flags)
	{
		return HasAnyFormat(flags, 16768u);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasAllFormat16768(Native.FormatFlags* flags)
	{
		return HasAllFormat(flags, 16768u);
	}

	/// <summary>
	/// ANDs with 1048575 (0xFFFFF), which keeps bits 0 to 19 and clears every higher bit, including
	/// the sign bit.
	/// </summary>
	internal static unsafe void KeepFormatLow20(Native.FormatFlags* flags)
	{
		*(int*)flags &= 1048575;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasAnyFormat213376(Native.FormatFlags* flags)
	{
		// 213376 is 196608 + 16768, so this mask covers both the 0x30000 pair and the
		// 128/256/16384 group.
		return HasAnyFormat(flags, 213376u);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasAnyFormat32847(Native.FormatFlags* flags)
	{
		// 32847 is 32768 | 64 | 8 | 4 | 2 | 1, which is 0x804F.
		return HasAnyFormat(flags, 32847u);
	}

	/// <summary>
	/// Keeps only the bits in 214432, which is 213376 + 1056: the 0x30000 pair, the 128/256/16384
	/// group and the 32/1024 pair. Every other bit is cleared.
	/// </summary>
	internal static unsafe void KeepFormat214432(Native.FormatFlags* flags)
	{
		*(int*)flags &= 214432;
	}

	/// <summary>
	/// -37520 equals ~37519. Since 37519 is 32768 | 4096 | 512 | 128 | 8 | 4 | 2 | 1, exactly those
	/// bits are cleared.
	/// </summary>
	internal static unsafe void ClearFormat37519(Native.FormatFlags* flags)
	{
		*(int*)flags &= -37520;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasFormatMask16640(Native.FormatFlags* flags)
	{
		return HasAnyFormat(flags, 16640u);
	}

	/// <summary>
	/// Replaces whichever of 65536 and 131072 was set with 65536 alone, so the pair never holds
	/// both after this call. Example: 0x20020 loses 0x20000, giving 0x20, then gains 0x10000,
	/// giving 0x10020.
	/// </summary>
	internal static unsafe void SelectFormat65536(Native.FormatFlags* flags)
	{
		SetFormatMasked(flags, 196608u, 65536u);
	}

	internal static unsafe void SelectFormat131072(Native.FormatFlags* flags)
	{
		SetFormatMasked(flags, 196608u, 131072u);
	}

	/// <summary>
	/// Clears 32 and 1024 together, then sets 32.
	/// </summary>
	internal static unsafe void SelectFormat32(Native.FormatFlags* flags)
	{
		SetFormatMasked(flags, 1056u, 32u);
	}

	internal static unsafe void SelectFormat1024(Native.FormatFlags* flags)
	{
		SetFormatMasked(flags, 1056u, 1024u);
	}

	/// <summary>
	/// Leaves 128 as the only bit set among 128, 256 and 16384; bits outside 16768 are kept.
	/// </summary>
	internal static unsafe void SelectFormat128(Native.FormatFlags* flags)
	{
		SetFormatMasked(flags, 16768u, 128u);
	}

	internal static unsafe void SelectFormat256(Native.FormatFlags* flags)
	{
		SetFormatMasked(flags, 16768u, 256u);
	}

	internal static unsafe void SelectFormat16384(Native.FormatFlags* flags)
	{
		SetFormatMasked(flags, 16768u, 16384u);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasFormat2048AndMask16640(Native.FormatFlags* flags)
	{
		// Needs bit 0x800 and also the HasAnyFormat result for mask 16640. The && skips the second
		// test once the first one is false.
		return (HasFormat2048(flags) && HasFormatMask16640(flags)) ? true : false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasAllFormat66048(Native.FormatFlags* flags)
	{
		// 66048 is 65536 | 512, so both bits must be set.
		return HasAllFormat(flags, 66048u);
	}

	/// <summary>
	/// Overwrites the full 32-bit value with zero and returns the pointer it was given.
	/// </summary>
	internal static unsafe Native.FormatFlags* InitFormat(Native.FormatFlags* flags)
	{
		*(int*)flags = 0;
		return flags;
	}

	internal static unsafe Native.FormatFlags* InitFormat(Native.FormatFlags* flags, uint value)
	{
		*(int*)flags = (int)value;
		return flags;
	}

	internal static unsafe Native.FormatFlags* CopyFormat(Native.FormatFlags* flags, Native.FormatFlags* other)
	{
		*(int*)flags = *(int*)other;
		return flags;
	}

	/// <summary>
	/// Reads the uint behind value through an int pointer, so the bit pattern is copied unchanged.
	/// </summary>
	internal static unsafe Native.FormatFlags* AssignFormat(Native.FormatFlags* flags, uint* value)
	{
		*(int*)flags = *(int*)value;
		return flags;
	}

	/// <summary>
	/// ORs the bits of other into flags in place; other itself is not written.
	/// </summary>
	internal static unsafe Native.FormatFlags* CombineFormat(Native.FormatFlags* flags, Native.FormatFlags* other)
	{
		*(int*)flags = *(int*)flags | *(int*)other;
		return flags;
	}

	/// <summary>
	/// Returns the AND of the two words and leaves flags unchanged.
	/// </summary>
	internal static unsafe uint MaskFormat(Native.FormatFlags* flags, uint* mask)
	{
		return (uint)(*(int*)flags & *(int*)mask);
	}

	/// <summary>
	/// The XOR has a bit set wherever the two words differ, so zero means they are equal.
	/// </summary>
	internal static unsafe uint DiffFormat(Native.FormatFlags* flags, Native.FormatFlags* other)
	{
		return (uint)(*(int*)flags ^ *(int*)other);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool FormatEquals(Native.FormatFlags* flags, Native.FormatFlags* other)
	{
		return (*(int*)flags == *(int*)other) ? true : false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool FormatEquals(Native.FormatFlags* flags, uint* other)
	{
		return (*(int*)flags == *(int*)other) ? true : false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool FormatDiffers(Native.FormatFlags* flags, uint* other)
	{
		return (*(int*)flags != *(int*)other) ? true : false;
	}

	internal static unsafe uint GetFormatValue(Native.FormatFlags* flags)
	{
		return (uint)(*(int*)flags);
	}

	/// <summary>
	/// True when every bit of mask is set. Example: flags 0x10000 with mask 0x30000 gives 0x10000,
	/// which is not equal to the mask, so the result is false. A mask of 0 always gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasAllFormat(Native.FormatFlags* flags, uint mask)
	{
		return (*(int*)flags & (int)mask) == (int)mask;
	}

	/// <summary>
	/// Clears every bit in mask, then ORs in value. Bits of value that lie outside mask would be
	/// ORed in as well; each Select caller here passes a single bit taken from its mask.
	/// </summary>
	internal static unsafe void SetFormatMasked(Native.FormatFlags* flags, uint mask, uint value)
	{
		*(int*)flags = (*(int*)flags & ~(int)mask) | (int)value;
	}

	/// <summary>
	/// Works like InitFormat, storing value as the first 32-bit word of a FlagValue.
	/// </summary>
	internal static unsafe Native.FlagValue* InitFlagValue(Native.FlagValue* flags, uint value)
	{
		*(int*)flags = (int)value;
		return flags;
	}

	internal static unsafe Native.FlagHolder.Value* AssignHolderValue(Native.FlagHolder.Value* flags, uint* value)
	{
		*(int*)flags = *(int*)value;
		return flags;
	}

	/// <summary>
	/// Item.State is handled as a 32-bit word; this ORs in bit 1.
	/// </summary>
	internal static unsafe void SetState1(Native.Item.State* state)
	{
		*(int*)state |= 1;
	}

	/// <summary>
	/// -5 equals ~4, so only bit 4 is cleared.
	/// </summary>
	internal static unsafe void ClearState4(Native.Item.State* state)
	{
		*(int*)state &= -5;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasState4(Native.Item.State* state)
	{
		return (*(int*)state & 4) != 0;
	}

	internal static unsafe void SetState8(Native.Item.State* state)
	{
		*(int*)state |= 8;
	}

	internal static unsafe void ClearState8(Native.Item.State* state)
	{
		*(int*)state &= -9;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasState8(Native.Item.State* state)
	{
		return (*(int*)state & 8) != 0;
	}

	/// <summary>
	/// ORs in 6, setting bits 2 and 4 at once; HasAllState6 then needs both.
	/// </summary>
	internal static unsafe void SetState6(Native.Item.State* state)
	{
		*(int*)state |= 6;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasAllState6(Native.Item.State* state)
	{
		return HasAllState(state, 6u);
	}

	/// <summary>
	/// Same test as HasAllFormat, applied to a state word.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasAllState(Native.Item.State* state, uint mask)
	{
		return (*(int*)state & (int)mask) == (int)mask;
	}

	/// <summary>
	/// An Item's state word sits at byte offset 8. Each Item wrapper below adds 8 and then calls
	/// the matching State helper.
	/// </summary>
	internal static unsafe void ClearItemState4(Native.Item* item)
	{
		ClearState4((Native.Item.State*)((byte*)item + 8));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ItemHasState4(Native.Item* item)
	{
		return HasState4((Native.Item.State*)((byte*)item + 8));
	}

	internal static unsafe void SetItemState6(Native.Item* item)
	{
		SetState6((Native.Item.State*)((byte*)item + 8));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ItemHasAllState6(Native.Item* item)
	{
		return HasAllState6((Native.Item.State*)((byte*)item + 8));
	}

	internal static unsafe void SetItemState8(Native.Item* item)
	{
		SetState8((Native.Item.State*)((byte*)item + 8));
	}

	internal static unsafe void ClearItemState8(Native.Item* item)
	{
		ClearState8((Native.Item.State*)((byte*)item + 8));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ItemHasState8(Native.Item* item)
	{
		return HasState8((Native.Item.State*)((byte*)item + 8));
	}

	/// <summary>
	/// Adds one to the stored kind, writes it back and returns the new value, as a prefix increment
	/// would.
	/// </summary>
	internal static unsafe Native.Item.Kind IncrementKind(Native.Item.Kind* kind)
	{
		*(int*)kind = *(int*)kind + 1;
		return (Native.Item.Kind)(*(int*)kind);
	}

	/// <summary>
	/// Reads the Range's first 32-bit word and converts it to a RangeTarget pointer.
	/// </summary>
	internal static unsafe Native.RangeTarget* GetRangeTarget(Native.Range* range)
	{
		return (Native.RangeTarget*)(*(int*)range);
	}

	/// <summary>
	/// The length is the 32-bit word at offset 4, directly after the target word.
	/// </summary>
	internal static unsafe uint GetRangeLength(Native.Range* range)
	{
		return (uint)(*(int*)((byte*)range + 4));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasNodeFlag1(Native.Node.Flags* flags)
	{
		return (*(int*)flags & 1) != 0;
	}

	internal static unsafe Native.Node.Flags* CopyNodeFlags(Native.Node.Flags* flags, Native.Node.Flags* other)
	{
		*(int*)flags = *(int*)other;
		return flags;
	}

	/// <summary>
	/// A NodeRange keeps the Node pointer in its first word and a count at offset 8; offsets 16, 20
	/// and 24 hold three more ints.
	/// </summary>
	internal static unsafe Native.Node* GetNodeRangeNode(Native.NodeRange* range)
	{
		return (Native.Node*)(*(int*)range);
	}

	internal static unsafe uint GetNodeRangeCount(Native.NodeRange* range)
	{
		return (uint)(*(int*)((byte*)range + 8));
	}

	internal static unsafe int GetNodeRangeValue16(Native.NodeRange* range)
	{
		return *(int*)((byte*)range + 16);
	}

	internal static unsafe int GetNodeRangeValue20(Native.NodeRange* range)
	{
		return *(int*)((byte*)range + 20);
	}

	internal static unsafe int GetNodeRangeValue24(Native.NodeRange* range)
	{
		return *(int*)((byte*)range + 24);
	}

	/// <summary>
	/// A Selection begins with a Range, so casting the Selection pointer gives its target and
	/// length directly.
	/// </summary>
	internal static unsafe Native.RangeTarget* GetSelectionTarget(Native.Selection* selection)
	{
		return GetRangeTarget((Native.Range*)selection);
	}

	internal static unsafe uint GetSelectionLength(Native.Selection* selection)
	{
		return GetRangeLength((Native.Range*)selection);
	}

	/// <summary>
	/// The Selection's NodeRange begins at byte 28, so each Node accessor here adds 28 before
	/// calling the NodeRange helper.
	/// </summary>
	internal static unsafe Native.Node* GetSelectionNode(Native.Selection* selection)
	{
		return GetNodeRangeNode((Native.NodeRange*)((byte*)selection + 28));
	}

	internal static unsafe uint GetSelectionCount(Native.Selection* selection)
	{
		return GetNodeRangeCount((Native.NodeRange*)((byte*)selection + 28));
	}

	internal static unsafe int GetSelectionValue16(Native.Selection* selection)
	{
		return GetNodeRangeValue16((Native.NodeRange*)((byte*)selection + 28));
	}

	internal static unsafe int GetSelectionValue20(Native.Selection* selection)
	{
		return GetNodeRangeValue20((Native.NodeRange*)((byte*)selection + 28));
	}

	internal static unsafe int GetSelectionValue24(Native.Selection* selection)
	{
		return GetNodeRangeValue24((Native.NodeRange*)((byte*)selection + 28));
	}

	/// <summary>
	/// Resets the Range at 0 and the NodeRange at 28, then zeroes the single byte at 56.
	/// </summary>
	internal static unsafe void ResetSelection(Native.Selection* selection)
	{
		ResetRange((Native.Range*)selection);
		ResetNodeRange((Native.NodeRange*)((byte*)selection + 28));
		*(sbyte*)((byte*)selection + 56) = 0;
	}

	/// <summary>
	/// A Block keeps a Node pointer in its first word. The other accessors read or write ints at
	/// offsets 8, 12, 24 and 28.
	/// </summary>
	internal static unsafe Native.Node* GetBlockNode(Native.Block* block)
	{
		return (Native.Node*)(*(int*)block);
	}

	internal static unsafe uint GetBlockValue8(Native.Block* block)
	{
		return (uint)(*(int*)((byte*)block + 8));
	}

	internal static unsafe uint GetBlockValue12(Native.Block* block)
	{
		return (uint)(*(int*)((byte*)block + 12));
	}

	internal static unsafe void SetBlockValue12(Native.Block* block, uint value)
	{
		*(int*)((byte*)block + 12) = (int)value;
	}

	internal static unsafe int GetBlockValue24(Native.Block* block)
	{
		return *(int*)((byte*)block + 24);
	}

	internal static unsafe void SetBlockValue24(Native.Block* block, int value)
	{
		*(int*)((byte*)block + 24) = value;
	}

	internal static unsafe int GetBlockValue28(Native.Block* block)
	{
		return *(int*)((byte*)block + 28);
	}

	internal static unsafe void SetBlockValue28(Native.Block* block, int value)
	{
		*(int*)((byte*)block + 28) = value;
	}

	/// <summary>
	/// -2 equals ~1, so only the lowest bit is cleared.
	/// </summary>
	internal static unsafe void ClearParagraphFlag1(Native.Paragraph.Flags* flags)
	{
		*(int*)flags &= -2;
	}

	/// <summary>
	/// Passes all 275 bytes of the paragraph to FillMemory with value 0. The span reaches past the
	/// int at 267 to 270, the highest field written in this class.
	/// </summary>
	internal static unsafe void ClearParagraph(Native.Paragraph* paragraph)
	{
		FillMemory((void*)paragraph, 0, 275u);
	}

	/// <summary>
	/// The Paragraph ints from 89 onward are not 4-byte aligned. The Selection starts at 32, its
	/// byte at 56 lands on 88, and each following value sits 4 bytes after the previous one.
	/// </summary>
	internal static unsafe int GetParagraphValue89(Native.Paragraph* paragraph)
	{
		return *(int*)((byte*)paragraph + 89);
	}

	internal static unsafe void SetParagraphValue89(Native.Paragraph* paragraph, int value)
	{
		*(int*)((byte*)paragraph + 89) = value;
	}

	internal static unsafe void SetParagraphValue93(Native.Paragraph* paragraph, int value)
	{
		*(int*)((byte*)paragraph + 93) = value;
	}

	internal static unsafe int GetParagraphValue97(Native.Paragraph* paragraph)
	{
		return *(int*)((byte*)paragraph + 97);
	}

	internal static unsafe void SetParagraphValue97(Native.Paragraph* paragraph, int value)
	{
		*(int*)((byte*)paragraph + 97) = value;
	}

	internal static unsafe void SetParagraphValue101(Native.Paragraph* paragraph, int value)
	{
		*(int*)((byte*)paragraph + 101) = value;
	}

	internal static unsafe void SetParagraphValue105(Native.Paragraph* paragraph, int value)
	{
		*(int*)((byte*)paragraph + 105) = value;
	}

	internal static unsafe void SetParagraphValue109(Native.Paragraph* paragraph, int value)
	{
		*(int*)((byte*)paragraph + 109) = value;
	}

	/// <summary>
	/// Zeroes the six ints at 89, 93, 97, 101, 105 and 109 one at a time through their setters.
	/// </summary>
	internal static unsafe void ResetParagraphFirstGroup(Native.Paragraph* paragraph)
	{
		SetParagraphValue89(paragraph, 0);
		SetParagraphValue93(paragraph, 0);
		SetParagraphValue97(paragraph, 0);
		SetParagraphValue101(paragraph, 0);
		SetParagraphValue105(paragraph, 0);
		SetParagraphValue109(paragraph, 0);
	}

	internal static unsafe void SetParagraphValue113(Native.Paragraph* paragraph, int value)
	{
		*(int*)((byte*)paragraph + 113) = value;
	}

	internal static unsafe void SetParagraphValue117(Native.Paragraph* paragraph, int value)
	{
		*(int*)((byte*)paragraph + 117) = value;
	}

	internal static unsafe void SetParagraphValue121(Native.Paragraph* paragraph, int value)
	{
		*(int*)((byte*)paragraph + 121) = value;
	}

	internal static unsafe void SetParagraphValue125(Native.Paragraph* paragraph, int value)
	{
		*(int*)((byte*)paragraph + 125) = value;
	}

	internal static unsafe void SetParagraphValue129(Native.Paragraph* paragraph, int value)
	{
		*(int*)((byte*)paragraph + 129) = value;
	}

	internal static unsafe void SetParagraphValue133(Native.Paragraph* paragraph, int value)
	{
		*(int*)((byte*)paragraph + 133) = value;
	}

	/// <summary>
	/// Zeroes the six ints from 113 to 133, four bytes apart, and leaves the first group untouched.
	/// </summary>
	internal static unsafe void ResetParagraphSecondGroup(Native.Paragraph* paragraph)
	{
		SetParagraphValue113(paragraph, 0);
		SetParagraphValue117(paragraph, 0);
		SetParagraphValue121(paragraph, 0);
		SetParagraphValue125(paragraph, 0);
		SetParagraphValue129(paragraph, 0);
		SetParagraphValue133(paragraph, 0);
	}

	/// <summary>
	/// Returns the address of the first of the Items that start at offset 201.
	/// </summary>
	internal static unsafe Native.Item* GetParagraphItems(Native.Paragraph* paragraph)
	{
		return (Native.Item*)((byte*)paragraph + 201);
	}

	/// <summary>
	/// Items are 12 bytes apart. Example: index 1 gives 201 + 12 = 213, the same address
	/// GetParagraphSecondItem returns.
	/// </summary>
	internal static unsafe Native.Item* GetParagraphItem(Native.Paragraph* paragraph, uint index)
	{
		return (Native.Item*)((byte*)paragraph + 201 + (int)(index * 12u));
	}

	/// <summary>
	/// First and Start both resolve to 201; Second and End both resolve to 213.
	/// </summary>
	internal static unsafe Native.Item* GetParagraphFirstItem(Native.Paragraph* paragraph)
	{
		return (Native.Item*)((byte*)paragraph + 201 + (12 * 0));
	}

	internal static unsafe Native.Item* GetParagraphSecondItem(Native.Paragraph* paragraph)
	{
		return (Native.Item*)((byte*)paragraph + 213);
	}

	internal static unsafe Native.Item* GetParagraphStartItem(Native.Paragraph* paragraph)
	{
		return (Native.Item*)((byte*)paragraph + 201 + (12 * 0));
	}

	internal static unsafe Native.Item* GetParagraphEndItem(Native.Paragraph* paragraph)
	{
		return (Native.Item*)((byte*)paragraph + 213);
	}

	/// <summary>
	/// 24 bytes covers exactly the two 12-byte Items and stops where the Tabs begin at 225.
	/// </summary>
	internal static unsafe void ClearParagraphItems(Native.Paragraph* paragraph)
	{
		FillMemory((void*)((byte*)paragraph + 201), 0, 24u);
	}

	/// <summary>
	/// Sets or clears bit 8 in the state word of both Items; nothing else in the paragraph is
	/// touched.
	/// </summary>
	internal static unsafe void SetParagraphItemsState8(Native.Paragraph* paragraph, [MarshalAs(UnmanagedType.U1)] bool enable)
	{
		if (enable)
		{
			SetItemState8((Native.Item*)((byte*)paragraph + 201 + (12 * 0)));
			SetItemState8((Native.Item*)((byte*)paragraph + 213));
		}
		else
		{
			ClearItemState8((Native.Item*)((byte*)paragraph + 201 + (12 * 0)));
			ClearItemState8((Native.Item*)((byte*)paragraph + 213));
		}
	}

	/// <summary>
	/// The Tabs start right after the two Items: 201 + 24 = 225.
	/// </summary>
	internal static unsafe Tabs* GetParagraphTabs(Native.Paragraph* paragraph)
	{
		return (Tabs*)((byte*)paragraph + 225);
	}

	internal static unsafe void SetParagraphValue267(Native.Paragraph* paragraph, uint value)
	{
		*(int*)((byte*)paragraph + 267) = (int)value;
	}

	/// <summary>
	/// Resets the Block at offset 0 and the Selection at 32 before ClearParagraph wipes all 275
	/// bytes, so both reset helpers run on those parts while they still hold their values.
	/// </summary>
	internal static unsafe void ReleaseParagraph(Native.Paragraph* paragraph)
	{
		ResetBlock((Native.Block*)paragraph);
		ResetSelection((Native.Selection*)((byte*)paragraph + 32));
		ClearParagraph(paragraph);
	}

	internal static unsafe void ClearHandleValue(Native.Handle* handle)
	{
		*(int*)((byte*)handle + 4) = 0;
	}

	/// <summary>
	/// Calls ReleaseResource with GetDefaultContext only when IsResourceHeld returns true. The word
	/// at offset 4 is cleared in either case.
	/// </summary>
	internal static unsafe void ReleaseHandle(Native.Handle* handle)
	{
		if (IsResourceHeld((Common.Resource*)handle))
		{
			ReleaseResource((Common.Resource*)handle, GetDefaultContext());
		}
		ClearHandleValue(handle);
	}

	/// <summary>
	/// A SmallBlock spans 32 bytes, all of which go to FillMemory with value 0.
	/// </summary>
	internal static unsafe void ClearSmallBlock(Native.SmallBlock* buffer)
	{
		FillMemory((void*)buffer, 0, 32u);
	}

	internal static unsafe Native.SmallBlock* InitSmallBlock(Native.SmallBlock* buffer)
	{
		ClearSmallBlock(buffer);
		return buffer;
	}

	/// <summary>
	/// The body is empty, so this call changes nothing.
	/// </summary>
	internal static unsafe void DisposeSmallBlock(Native.SmallBlock* buffer)
	{
	}

	internal static unsafe void ClearLargeBlock(Native.LargeBlock* buffer)
	{
		FillMemory((void*)buffer, 0, 40u);
	}

	internal static unsafe Native.LargeBlock* InitLargeBlock(Native.LargeBlock* buffer)
	{
		ClearLargeBlock(buffer);
		return buffer;
	}

	internal static unsafe void DisposeLargeBlock(Native.LargeBlock* buffer)
	{
	}

	internal static unsafe Native.Frame.Reference* InitFrameReference(Native.Frame.Reference* reference)
	{
		*(int*)reference = 0;
		return reference;
	}

	/// <summary>
	/// After the 164-byte fill, the int at 136 is set to -1, so a fresh Frame holds -1 there rather
	/// than 0.
	/// </summary>
	internal static unsafe void InitFrame(Native.Frame* frame)
	{
		FillMemory((void*)frame, 0, 164u);
		*(int*)((byte*)frame + 136) = -1;
	}

	internal static unsafe void DisposeFrame(Native.Frame* frame)
	{
	}

	/// <summary>
	/// Fills the first 104 bytes, then writes ints at 104 and 112. Bytes 108 to 111 and 116 to 119
	/// keep their old contents, whereas ClearLayout covers all 120 bytes.
	/// </summary>
	internal static unsafe void ResetLayout(Native.Layout* layout)
	{
		FillMemory((void*)layout, 0, 104u);
		*(int*)((byte*)layout + 104) = 0;
		*(int*)((byte*)layout + 112) = 0;
	}

	internal static unsafe void ClearLayout(Native.Layout* layout)
	{
		FillMemory((void*)layout, 0, 120u);
	}

	internal static unsafe Native.Layout* InitLayout(Native.Layout* layout)
	{
		ClearLayout(layout);
		return layout;
	}

	internal static unsafe void DisposeLayout(Native.Layout* layout)
	{
	}

	/// <summary>
	/// The writer's first 32-bit word is passed as the handle; text and length go through
	/// unchanged.
	/// </summary>
	internal static unsafe void Write(Native.Writer* writer, TextChar* text, int length)
	{
		WriteToHandle(*(int*)writer, text, length);
	}

	internal static unsafe void Insert(Native.Writer* writer, TextChar* text, int length)
	{
		InsertToHandle(*(int*)writer, text, length);
	}

	internal static unsafe void DisposeWriter(Native.Writer* writer)
	{
		CloseWriter(writer);
	}

	/// <summary>
	/// Style flags are a 32-bit word: -2 equals ~1, so only bit 1 is cleared.
	/// </summary>
	internal static unsafe void ClearStyle1(Native.Style.Flags* style)
	{
		*(int*)style &= -2;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasStyle1(Native.Style.Flags* style)
	{
		return (*(int*)style & 1) != 0;
	}

	internal static unsafe void SetStyle2(Native.Style.Flags* style)
	{
		*(int*)style |= 2;
	}

	internal static unsafe void ClearStyle2(Native.Style.Flags* style)
	{
		*(int*)style &= -3;
	}

	/// <summary>
	/// Assigns 4 to the whole word, so every other style bit, including 1, 2 and 8, is dropped.
	/// </summary>
	internal static unsafe void ResetStyleTo4(Native.Style.Flags* style)
	{
		*(int*)style = 4;
	}

	internal static unsafe void SetStyle8(Native.Style.Flags* style)
	{
		*(int*)style |= 8;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasStyle8(Native.Style.Flags* style)
	{
		return (*(int*)style & 8) != 0;
	}

	internal static unsafe void SetStyle32(Native.Style.Flags* style)
	{
		*(int*)style |= 32;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasStyle32(Native.Style.Flags* style)
	{
		return (*(int*)style & 32) != 0;
	}

	internal static unsafe void SetStyle64(Native.Style.Flags* style)
	{
		*(int*)style |= 64;
	}

	/// <summary>
	/// -65 equals ~64, so only bit 64 is cleared.
	/// </summary>
	internal static unsafe void ClearStyle64(Native.Style.Flags* style)
	{
		*(int*)style &= -65;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasStyle64(Native.Style.Flags* style)
	{
		return (*(int*)style & 64) != 0;
	}

	/// <summary>
	/// -513 equals ~512, so only that bit is cleared.
	/// </summary>
	internal static unsafe void ClearStyle512(Native.Style.Flags* style)
	{
		*(int*)style &= -513;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasStyle512(Native.Style.Flags* style)
	{
		return (*(int*)style & 512) != 0;
	}

	internal static unsafe void SetStyle1024(Native.Style.Flags* style)
	{
		*(int*)style |= 1024;
	}
}
