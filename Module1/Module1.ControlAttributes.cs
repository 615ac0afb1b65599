/*
 * Static helpers that read and write packed flag words and fixed-offset fields inside unmanaged
 * structures reached only through raw pointers. Most helpers treat the first 32-bit int at the
 * pointer as a bit set: setters OR a mask in, clearers AND with the mask's complement, and getters
 * test for a nonzero result. The color methods each derive a value from fields at fixed byte
 * offsets and compare it with a cached copy at another offset. Only when the two differ, or
 * need_getColor_gUpdate reports true, do they store the new value and pass each line from
 * getNextLinesOfAttr to PutColorABit. The remaining methods forward offsets and handles to message
 * and callback helpers.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

internal unsafe partial class Module1
{
	/// <summary>
	/// Sets bit 1024 when val is true and clears it otherwise; -1025 is ~1024, so every other bit
	/// in the word is kept.
	/// </summary>
	internal static void scrlBarClear(ᜈ.ah.ᜀ* @this, [MarshalAs(UnmanagedType.U1)] bool val)
	{
		if (val)
		{
			*(int*)@this = *(int*)@this | 1024;
		}
		else
		{
			*(int*)@this = *(int*)@this & -1025;
		}
	}

	internal static void scrlBarSet(ᜈ.ah.ᜀ* @this)
	{
		*(int*)@this = *(int*)@this | 1024;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool attrScrlBarRaised(ᜈ.ah.ᜀ* @this)
	{
		return (*(int*)@this & 1024) != 0;
	}

	/// <summary>
	/// ORs in bit 2048, the bit attrScrlBarVVisible tests; scrlBarVSet removes it again with -2049
	/// (~2048).
	/// </summary>
	internal static void scrlBarVClear(ᜈ.ah.ᜀ* @this)
	{
		*(int*)@this = *(int*)@this | 2048;
	}

	internal static void scrlBarVSet(ᜈ.ah.ᜀ* @this)
	{
		*(int*)@this = *(int*)@this & -2049;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool attrScrlBarVVisible(ᜈ.ah.ᜀ* @this)
	{
		return (*(int*)@this & 2048) != 0;
	}

	internal static void scrlBarVNeeded(ᜈ.ah.ᜀ* @this)
	{
		*(int*)@this = *(int*)@this | 4096;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool attrScrlBarVNeeded(ᜈ.ah.ᜀ* @this)
	{
		return (*(int*)@this & 4096) != 0;
	}

	/// <summary>
	/// ORs in bit 8192, the bit attrToolTipSet tests; toolTipSet removes it with -8193 (~8192).
	/// </summary>
	internal static void toolTipClear(ᜈ.ah.ᜀ* @this)
	{
		*(int*)@this = *(int*)@this | 8192;
	}

	internal static void toolTipSet(ᜈ.ah.ᜀ* @this)
	{
		*(int*)@this = *(int*)@this & -8193;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool attrToolTipSet(ᜈ.ah.ᜀ* @this)
	{
		return (*(int*)@this & 8192) != 0;
	}

	/// <summary>
	/// -57 is ~56, so bits 8, 16 and 32 are cleared together in one step.
	/// </summary>
	internal static void styleClear(ᜈ.ah.ᜀ* @this)
	{
		*(int*)@this = *(int*)@this & -57;
	}

	/// <summary>
	/// -12289 is ~12288, which clears bits 4096 and 8192 at once, the same bits scrlBarVNeeded and
	/// toolTipClear set.
	/// </summary>
	internal static void styleClearFlat(ᜈ.ah.ᜀ* @this)
	{
		*(int*)@this = *(int*)@this & -12289;
	}

	/// <summary>
	/// Tests only bit 2, one of the two bits that styleClearDim's -4 (~3) mask removes.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool attrStyleFlatSet(ᜈ.ah.ᜀ* @this)
	{
		return attrIsSingle(@this, 2u);
	}

	internal static void styleClearDim(ᜈ.ah.ᜀ* @this)
	{
		*(int*)@this = *(int*)@this & -4;
	}

	/// <summary>
	/// Shares styleClearDim's mask, so clearing either one also clears the other's bits.
	/// </summary>
	internal static void styleClearTypo(ᜈ.ah.ᜀ* @this)
	{
		styleClearDim(@this);
	}

	/// <summary>
	/// The field 3136 is 2048 + 1024 + 64: bits 2048 and 1024 are dropped and bit 64 is left set.
	/// </summary>
	internal static void styleSetTypo(ᜈ.ah.ᜀ* @this)
	{
		attrClear(@this, 3136u, 64u);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool attrIsSingle(ᜈ.ah.ᜀ* @this, uint single)
	{
		return (*(int*)@this & (int)single) != 0;
	}

	/// <summary>
	/// Computes x &amp; ~field | val. For example, x = 3072, field = 3136 and val = 64 gives 3072
	/// &amp; ~3136 = 0, then 0 | 64 = 64. Bits of val that lie outside field are ORed in as well,
	/// because val is not masked.
	/// </summary>
	internal static void attrClear(ᜈ.ah.ᜀ* subject, uint field, uint val)
	{
		*(int*)subject = *(int*)subject & ~(int)field | (int)val;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Get_multiLine(ᜈ.ah.ᜁ* @this)
	{
		return (*(int*)@this & 1) != 0;
	}

	/// <summary>
	/// -3 is ~2, so this clears bit 2, the bit Get_frame reads; bit 1, read by Get_multiLine, is
	/// left as it is.
	/// </summary>
	internal static void Clear_multiLine(ᜈ.ah.ᜁ* @this)
	{
		*(int*)@this = *(int*)@this & -3;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Get_frame(ᜈ.ah.ᜁ* @this)
	{
		return (*(int*)@this & 2) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Get_page(ᜈ.ah.ᜁ* @this)
	{
		return (*(int*)@this & 4) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Get_mask(ᜈ.ah.ᜁ* @this)
	{
		return (*(int*)@this & 16) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Get_enter(ᜈ.ah.ᜁ* @this)
	{
		return (*(int*)@this & 32) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Get_synthetic(ᜈ.ah.ᜁ* @this)
	{
		return (*(int*)@this & 64) != 0;
	}

	/// <summary>
	/// -8065 is ~8064, and 8064 = 128 + 256 + 512 + 1024 + 2048 + 4096, so every bit from 128
	/// through 4096 is cleared.
	/// </summary>
	internal static void Clear_view(ᜈ.ah.ᜁ* @this)
	{
		*(int*)@this = *(int*)@this & -8065;
	}

	/// <summary>
	/// 432 = 16 + 32 + 128 + 256, so afterwards Get_mask and Get_enter both read true.
	/// </summary>
	internal static void Set_statement(ᜈ.ah.ᜁ* @this)
	{
		*(int*)@this = *(int*)@this | 432;
	}

	/// <summary>
	/// 7 sets bits 1, 2 and 4 together, so Get_multiLine, Get_frame and Get_page all read true.
	/// </summary>
	internal static void Set_literal(ᜈ.ah.ᜁ* @this)
	{
		*(int*)@this = *(int*)@this | 7;
	}

	internal static void Set_comment(ᜈ.ah.ᜁ* @this)
	{
		*(int*)@this = *(int*)@this | 512;
	}

	internal static void Set_preproc(ᜈ.ah.ᜁ* @this)
	{
		*(int*)@this = *(int*)@this | 64;
	}

	/// <summary>
	/// 7168 = 1024 + 2048 + 4096.
	/// </summary>
	internal static void Set_unclosedString(ᜈ.ah.ᜁ* @this)
	{
		*(int*)@this = *(int*)@this | 7168;
	}

	/// <summary>
	/// 16383 sets all of the low 14 bits, which covers every bit the getters in this group test.
	/// </summary>
	internal static void Set_unclosedCharacter(ᜈ.ah.ᜁ* @this)
	{
		*(int*)@this = *(int*)@this | 16383;
	}

	/// <summary>
	/// Overwrites the whole word rather than merging into it, and returns the same pointer so the
	/// result can be chained.
	/// </summary>
	internal static ᜈ.ah.ᜁ* Let_Attrs(ᜈ.ah.ᜁ* @this, uint RHS)
	{
		*(int*)@this = (int)RHS;
		return @this;
	}

	internal static ᜈ.ah.ᜁ* Let_Attrs(ᜈ.ah.ᜁ* @this, ᜈ.ah.ᜁ* RHS)
	{
		*(int*)@this = *(int*)RHS;
		return @this;
	}

	/// <summary>
	/// Neither operand is modified; the combined bits are only returned.
	/// </summary>
	internal static uint Intersect_Attrs(ᜈ.ah.ᜁ* @this, ᜈ.ah.ᜁ* RHS)
	{
		return (uint)(*(int*)@this & *(int*)RHS);
	}

	/// <summary>
	/// The result is returned and is not stored back into either operand.
	/// </summary>
	internal static uint Union_Attrs(ᜈ.ah.ᜁ* @this, uint* RHS)
	{
		return (uint)(*(int*)@this | *(int*)RHS);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Equal_Attrs(ᜈ.ah.ᜁ* @this, uint* RHS)
	{
		return *(int*)@this == *(int*)RHS;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NotEqual_Attrs(ᜈ.ah.ᜁ* @this, uint* RHS)
	{
		return *(int*)@this != *(int*)RHS;
	}

	internal static void And_Attrs(ᜈ.ah.ᜁ* @this, uint RHS)
	{
		*(int*)@this = *(int*)@this & (int)RHS;
	}

	/// <summary>
	/// The address is 2060 + (idx + 32) * 4 = 2188 + idx * 4, so idx 1 reads offset 2192. idx is
	/// not range-checked. Offset 2188 is the same block that _isOpenListInit copies 64 bytes from.
	/// </summary>
	internal static uint Locator_gAttr(ᜈ.ah* @this, uint idx)
	{
		return (uint)(*(int*)((nint)@this + 2060 + (int)((idx + 32u) * 4u)));
	}

	internal static void Let_gAttr(ᜈ.ah* @this, uint idx, uint val)
	{
		*(int*)((nint)@this + 2060 + (int)((idx + 32u) * 4u)) = (int)val;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Valid_gAttrs(ᜈ.ah* @this, uint idx)
	{
		// Reads one byte per index at 2284 + idx, a validity table that runs parallel to the int
		// table Locator_gAttr reads.
		return *(byte*)((nint)@this + 2252 + (int)(idx + 32u)) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool attrDefaultFontSet(ᜈ.ah* @this)
	{
		// The offset works out to 1596 + 236 = 1832. The result is true only when index 1 is not
		// marked valid and that int equals 1073741824.
		return !Valid_gAttrs(@this, 1u) && *(int*)((nint)@this + 1596 + 4 * 59) == 1073741824;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool attrDefaultStyleExSet(ᜈ.ah* @this)
	{
		// Same test as attrDefaultFontSet, but it checks index 0 and the int at 1596 + 240 = 1836.
		return !Valid_gAttrs(@this, 0u) && *(int*)((nint)@this + 1596 + 4 * 60) == 1073741824;
	}

	/// <summary>
	/// The callback fires only when lParam differs from the int at offset 4. wParam is split into
	/// its high 16 bits and its low 16 bits; for example, 196610 becomes 3 and 2.
	/// </summary>
	internal static void Check_gAttr(ᜈ.ah* @this, uint wParam, int lParam)
	{
		if (lParam != *(int*)((nint)@this + 4))
		{
			doCallChangeAttrCallBack(@this, lParam, (uint)(ushort)(wParam >> 16 & 65535u), (uint)(ushort)(wParam & 65535u));
		}
	}

	/// <summary>
	/// resetAttrToSlave runs on the flag word at offset 1880 before makeGlobalAttrs is called.
	/// </summary>
	internal static void topLevelInit(ᜈ.ah* @this)
	{
		resetAttrToSlave((ᜈ.ah.ᜀ*)((nint)@this + 1880));
		makeGlobalAttrs(@this);
	}

	/// <summary>
	/// Passes a null source; use notifyAttrChangeFrom when a source is available.
	/// </summary>
	internal static void notifyAttrChange(ᜈ.ah* @this, uint attr)
	{
		sendAttrChange(@this, null, attr);
	}

	internal static void notifyAttrChangeFrom(ᜈ.ah* @this, g* source, uint attr)
	{
		sendAttrChange(@this, source, attr);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool eatMarkUpTag(ᜈ.ah.ᜃ* @this)
	{
		return (*(int*)@this & 1) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool tagExcitedAt(ᜈ.ah.ᜃ* @this)
	{
		return (*(int*)@this & 2) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool statusRequestResponsed(ᜈ.ah.ᜃ* @this)
	{
		return (*(int*)@this & 4) != 0;
	}

	internal static ᜈ.ah.ᜃ* Let_Escape(ᜈ.ah.ᜃ* @this, uint RHS)
	{
		*(int*)@this = (int)RHS;
		return @this;
	}

	internal static void drawOutline(ᜈ.ah* @this, [MarshalAs(UnmanagedType.U1)] bool blockCursor)
	{
		xcauseDispay((ᜈ.ah.ᜀ*)((nint)@this + 1880));
		updateOutLine(@this, blockCursor);
	}

	internal static void drawCurWord(ᜈ.ah* @this)
	{
		drawWord(@this, 0u);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Get_ReadOnly(ᜈ.ah* @this)
	{
		return peekBytePtr((ᜅ.y*)@this, (uint*)((nint)@this + 1880));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool LNewLine(ᜈ.ah* @this)
	{
		return attrIsSingle((ᜈ.ae*)((nint)@this + 1876), 72u);
	}

	/// <summary>
	/// Increments in place and returns the new value, as a prefix increment does.
	/// </summary>
	internal static ᜈ.ah.ᜂ PreInc(ᜈ.ah.ᜂ* @this)
	{
		*(int*)@this = *(int*)@this + 1;
		return (ᜈ.ah.ᜂ)(*(int*)@this);
	}

	internal static ᜈ.ah* fGetChar(b* @this)
	{
		return getViewAt(@this, 0);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool attr_IsSingle(ᜈ.ᝰ* @this)
	{
		return (*(int*)@this & 1) != 0;
	}

	internal static void Set_openStat(ᜈ.ᝰ* @this)
	{
		*(int*)@this = *(int*)@this | 2;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Get_openStat(ᜈ.ᝰ* @this)
	{
		return (*(int*)@this & 2) != 0;
	}

	internal static void Set_findResult(ᜈ.ᝰ* @this)
	{
		*(int*)@this = *(int*)@this | 4;
	}

	/// <summary>
	/// 7 also sets bits 2 and 4, so Get_openStat and the findResult bit become set along with bit
	/// 1.
	/// </summary>
	internal static void Set_verSpace(ᜈ.ᝰ* @this)
	{
		*(int*)@this = *(int*)@this | 7;
	}

	internal static ᜈ.ᝰ* Let_GREP(ᜈ.ᝰ* @this, uint RHS)
	{
		*(int*)@this = (int)RHS;
		return @this;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NotEqual_Attrs(ᜈ.ᝰ* @this, uint* RHS)
	{
		return *(int*)@this != *(int*)RHS;
	}

	internal static int on_cut(ᜈ.ah* @this, int nCount)
	{
		int nIn = 0;
		if (nCount != 0)
		{
			ᝈ* @object = (ᝈ*)nCount;
			uint moved = 0u;
			if (*(int*)@object != 0)
			{
				if (*(int*)@object == *(int*)((nint)@this + 4))
				{
					return nIn;
				}
				if ((nint)(uint)(*(int*)@object) == (nint)getPool((ᜅ.t*)((nint)@this + 12)))
				{
					moved = (uint)(*(int*)((nint)@object + 12));
				}
			}
			doCallChangeAttrCallBack(@this, *(int*)@object, (uint)(*(int*)((nint)@object + 8)), moved);
		}
		return nIn;
	}

	/// <summary>
	/// optionG defaults to 1. Otherwise it is read from offset 632: if bit 128 is set, bit 16 is
	/// cleared, and then only the low 6 bits are kept. For example, 180 (128 + 32 + 16 + 4) becomes
	/// 164 and then 36.
	/// </summary>
	internal static void asertDoColor(ᜈ.ah* @this, c* @out, ᜈ.ah.ᜁ* @in)
	{
		uint optionLast = (uint)(*(int*)((nint)@this + 1908));
		uint optionG = 1u;
		if (!attrIsInren((ᜈ.ah.ᜀ*)((nint)@this + 1880)) && isTextField((ᜅ.t*)((nint)@this + 12)) && plainTextM((ᜅ.t*)((nint)@this + 12)))
		{
			optionG = (uint)(*(int*)((nint)@this + 632));
			if ((optionG & 128u) != 0u)
			{
				optionG = optionG & 4294967279u;
			}
			optionG = optionG & 63u;
		}
		if (optionLast != optionG || need_getColor_gUpdate(@in))
		{
			*(int*)((nint)@this + 1908) = (int)optionG;
			// The cache at 1908 is written before this loop shifts the local value. Scans 11 to 14
			// therefore test bits 4, 8, 16 and 32 of the stored value; for 36, scans 11 and 14 get
			// true and scans 12 and 13 get false.
			for (int scan = 11; scan <= 14; scan++, optionG = optionG >> 1)
			{
				uint lineNo = 0u;
				while ((lineNo = getNextLinesOfAttr(@this, lineNo, scan)) != 0u)
				{
					PutColorABit(@this, @out, lineNo, (optionG & 4u) != 0u);
				}
			}
		}
	}

	/// <summary>
	/// i defaults to 1 and is cached at 1912. Lines carrying attribute 15 are lit only when the
	/// value is 8, and lines carrying attribute 16 only when it is 4.
	/// </summary>
	internal static void updateAllColor(ᜈ.ah* @this, c* @out, ᜈ.ah.ᜁ* @in)
	{
		uint sZC = (uint)(*(int*)((nint)@this + 1912));
		uint i = 1u;
		if (!attrIsInren((ᜈ.ah.ᜀ*)((nint)@this + 1880)) && isTextField((ᜅ.t*)((nint)@this + 12)) && plainTextA((ᜅ.t*)((nint)@this + 12)))
		{
			i = (uint)(*(int*)((nint)@this + 636));
		}
		if (sZC != i || need_getColor_gUpdate(@in))
		{
			*(int*)((nint)@this + 1912) = (int)i;
			uint lineNo = 0u;
			while ((lineNo = getNextLinesOfAttr(@this, lineNo, 15)) != 0u)
			{
				PutColorABit(@this, @out, lineNo, *(int*)((nint)@this + 1912) == 8);
			}
			lineNo = 0u;
			while ((lineNo = getNextLinesOfAttr(@this, lineNo, 16)) != 0u)
			{
				PutColorABit(@this, @out, lineNo, *(int*)((nint)@this + 1912) == 4);
			}
		}
	}

	/// <summary>
	/// The value defaults to 5, is read from offset 388 when the conditions hold, and is cached at
	/// 1892.
	/// </summary>
	internal static void doColorSettingsBG(ᜈ.ah* @this, c* @out, ᜈ.ah.ᜁ* @in)
	{
		uint optionLast = (uint)(*(int*)((nint)@this + 1892));
		uint itransHAPIT_OldColor_L = 5u;
		if (!attrIsInren((ᜈ.ah.ᜀ*)((nint)@this + 1880)) && isTextField((ᜅ.t*)((nint)@this + 12)) && plainTextK((ᜅ.t*)((nint)@this + 12)))
		{
			itransHAPIT_OldColor_L = (uint)(*(int*)((nint)@this + 388));
		}
		if (optionLast != itransHAPIT_OldColor_L || need_getColor_gUpdate(@in))
		{
			*(int*)((nint)@this + 1892) = (int)itransHAPIT_OldColor_L;
			uint optionG = 0u;
			while (true)
			{
				optionG = getNextLinesOfAttr(@this, optionG, 21, 24);
				if (optionG == 0u)
				{
					break;
				}
				// Line numbers are 1-based indexes into the array of 56-byte records whose address
				// is stored at offset 1956, so line n uses the record at (n - 1) * 56.
				ᜈ.ag* sibling = (ᜈ.ag*)(*(int*)((nint)@this + 1956) + (int)((optionG - 1u) * 56u));
				PutColorABit(@this, @out, optionG, loRGB((uint)(*(int*)sibling)) == itransHAPIT_OldColor_L);
			}
		}
	}

	/// <summary>
	/// outCnt stays 0 unless all three conditions hold. It becomes 32 when the int at 396 is 2.
	/// When that int is 4, it becomes 33 or 35 depending on the ushort at 411.
	/// </summary>
	internal static void doColorSettings(ᜈ.ah* @this, c* @out, ᜈ.ah.ᜁ* @in)
	{
		int un = *(int*)((nint)@this + 1900);
		int outCnt = 0;
		if (attrIsInren((ᜈ.ah.ᜀ*)((nint)@this + 1880)) || !isTextField((ᜅ.t*)((nint)@this + 12)) || !plainTextJIS((ᜅ.t*)((nint)@this + 12)))
		{
		}
		else if (*(int*)((nint)@this + 396) == 2)
		{
			outCnt = 32;
		}
		else if (*(int*)((nint)@this + 396) == 4)
		{
			// Only bits 4 and 8 survive the mask. If the result is 4, or queryFormState is below
			// 1500, outCnt is 33; if it is 8, outCnt is 35; for 0 or 12, outCnt stays 0.
			ushort _Duration = (ushort)(*(ushort*)((nint)@this + 411) & 12u);
			if (_Duration == 4 || queryFormState((ᜅ.t*)((nint)@this + 12)) < 1500u)
			{
				outCnt = 33;
			}
			else if (_Duration == 8)
			{
				outCnt = 35;
			}
		}
		if (un != outCnt || need_getColor_gUpdate(@in))
		{
			*(int*)((nint)@this + 1900) = outCnt;
			// Walks every record counted at offset 1952 but touches only types 32, 33 and 35. Each
			// one is lit when its type equals the cached value, and record i maps to line i + 1.
			for (uint optionG = 0u; optionG < (uint)(*(int*)((nint)@this + 1952)); optionG++)
			{
				ᜈ.ag* global = (ᜈ.ag*)(*(int*)((nint)@this + 1956) + (int)(optionG * 56u));
				int formType = *(int*)global;
				if (formType >= 32 && (formType <= 33 || formType == 35))
				{
					PutColorABit(@this, @out, optionG + 1u, *(int*)global == *(int*)((nint)@this + 1900));
				}
			}
		}
	}

	/// <summary>
	/// The value defaults to 2048, which has bit 16 clear. Only a change in bit 16 triggers the
	/// update, even though the cache at 1924 stores the whole value.
	/// </summary>
	internal static void doColorSettingsLE(ᜈ.ah* @this, c* @out, ᜈ.ah.ᜁ* @in)
	{
		uint optionLast = (uint)(*(int*)((nint)@this + 1924));
		uint useBlueAlt = 2048u;
		if (!attrIsInren((ᜈ.ah.ᜀ*)((nint)@this + 1880)) && isTextField((ᜅ.t*)((nint)@this + 12)) && plainTextLEB((ᜅ.t*)((nint)@this + 12)))
		{
			useBlueAlt = (uint)(*(int*)((nint)@this + 428));
		}
		if (((useBlueAlt ^ optionLast) & 16u) != 0u || need_getColor_gUpdate(@in))
		{
			*(int*)((nint)@this + 1924) = (int)useBlueAlt;
			uint optionG = 0u;
			while (true)
			{
				optionG = getNextLinesOfAttr(@this, optionG, 31);
				if (optionG == 0u)
				{
					break;
				}
				PutColorABit(@this, @out, optionG, (useBlueAlt & 16u) != 0u);
			}
		}
	}

	internal static void sendAttrChange(ᜈ.ah* @this, g* source, uint attr)
	{
		postAttrMessage(*(int*)((nint)@this + 4), source, 0, attr);
	}

	/// <summary>
	/// The position must fall within the half-open range between the ints at 1940 and 1944. The
	/// result is the 1-based index of the first record whose data at offset 28 satisfies
	/// doCheckBgOk, or 0 if none does.
	/// </summary>
	internal static uint BPC_POS(ᜈ.ah* @this, ᝋ* getPos)
	{
		uint result = 0u;
		if (*(int*)getPos >= *(int*)((nint)@this + 1940) && *(int*)getPos < *(int*)((nint)@this + 1944))
		{
			for (uint pTarget = 0u; pTarget < (uint)(*(int*)((nint)@this + 1952)); pTarget++)
			{
				if (doCheckBgOk(getPos, *(int*)((nint)@this + 1956) + (int)(pTarget * 56u) + 28))
				{
					result = pTarget + 1u;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns 0 early when attrKeyCheck(16) holds or when getTypeForAddr finds no record.
	/// Otherwise the 1-based result selects a record whose fields are copied into getPos.
	/// </summary>
	internal static uint doPosCheckSub2(ᜈ.ah* @this, ᝥ* getPos)
	{
		uint result = 0u;
		if (attrKeyCheck((void*)getPos, 16u))
		{
			return result;
		}
		result = getTypeForAddr(@this, *(int*)getPos);
		if (result == 0u)
		{
			return result;
		}
		// result * 56 - 56 is the same as (result - 1) * 56, turning the 1-based index back into a
		// record offset.
		ᜈ.ag* global = (ᜈ.ag*)(*(int*)((nint)@this + 1956) + (int)(result * 56u) - 56);
		*(int*)((nint)getPos + 4) = *(int*)((nint)global + 20);
		*(int*)((nint)getPos + 12) = *(int*)((nint)global + 24);
		if (*(int*)global >= 100)
		{
			*(int*)((nint)getPos + 8) = *(int*)((nint)global + 12);
		}
		else
		{
			*(int*)((nint)getPos + 8) = 0;
		}
		if (readEdit71Special((ᜈ.ag.ᜀ*)((nint)global + 4)))
		{
			*(int*)((nint)getPos + 8) = *(int*)((nint)getPos + 8) | 32768;
		}
		return result;
	}

	/// <summary>
	/// The mode is captured before styleClear so it can be compared afterwards. gAttr 1 equal to
	/// 1610612736 turns the mode on. Otherwise, when successOC holds, gAttr 2 equal to that value
	/// also turns it on, and a gAttr 2 that differs from gAttr 1 selects the mixed mode.
	/// </summary>
	internal static void _isOpenListInit(ᜈ.ah* @this)
	{
		uint sBC;
		uint num = 0u;
		sBC = 0u;
		bool mode;
		bool keepMode = opVCmode((ᜈ.ah.ᜀ*)((nint)@this + 1880));
		styleClear((ᜈ.ah.ᜀ*)((nint)@this + 1880));
		num = Locator_gAttr(@this, 1u);
		if (num == 1610612736u)
		{
			TOpModeOn((ᜈ.ah.ᜀ*)((nint)@this + 1880));
		}
		else if (successOC((ᜈ.ae*)((nint)@this + 1876)))
		{
			sBC = Locator_gAttr(@this, 2u);
			if (sBC == 1610612736u)
			{
				TOpModeOn((ᜈ.ah.ᜀ*)((nint)@this + 1880));
			}
			else if (num != sBC)
			{
				TOpModeMixed((ᜈ.ah.ᜀ*)((nint)@this + 1880));
			}
		}
		mode = opVCmode((ᜈ.ah.ᜀ*)((nint)@this + 1880));
		if (mode)
		{
			num = Locator_gAttr(@this, 0u);
			sBC = 197121u;
			// Searches upward from 197121 for the first value that matches neither gAttr 0 nor
			// BGcolorTab entries 3 through 15. There are only 14 values to avoid, so the loop
			// advances at most 14 times. The chosen value is then written to offsets 2004 and
			// 2000.
			while (sBC == num || sBC == BGcolorTab(@this, 3u) || sBC == BGcolorTab(@this, 4u) || sBC == BGcolorTab(@this, 5u) || sBC == BGcolorTab(@this, 6u) || sBC == BGcolorTab(@this, 7u) || sBC == BGcolorTab(@this, 8u) || sBC == BGcolorTab(@this, 9u) || sBC == BGcolorTab(@this, 10u) || sBC == BGcolorTab(@this, 11u) || sBC == BGcolorTab(@this, 12u) || sBC == BGcolorTab(@this, 13u) || sBC == BGcolorTab(@this, 14u) || sBC == BGcolorTab(@this, 15u))
			{
				sBC++;
			}
			*(int*)((nint)@this + 1996 + 4 * 2) = (int)sBC;
			*(int*)((nint)@this + 2000) = (int)sBC;
		}
		// Only the transition from on to off copies the 16 ints at 2188, the gAttr table, back
		// over offset 1996.
		if (mode != keepMode && !mode)
		{
			CopyMemory((void*)((nint)@this + 1996), (void*)((nint)@this + 2188), 64u);
		}
	}

	/// <summary>
	/// applyZoomMode(0) runs only for zoom mode 2 when attrIsInren is false. The original tZoom
	/// result is returned either way.
	/// </summary>
	internal static ᜅ.t.ᜁ findTemplateSizeMode(ᜈ.ah* @this)
	{
		ᜅ.t.ᜁ result = tZoom((ᜅ.t*)((nint)@this + 12));
		if (result == (ᜅ.t.ᜁ)2 && !attrIsInren((ᜈ.ah.ᜀ*)((nint)@this + 1880)))
		{
			applyZoomMode(@this, 0);
		}
		return result;
	}

	/// <summary>
	/// Because the checks short-circuit, fiber452 is called only after the first two checks pass.
	/// </summary>
	internal static void initCaretForNonThis(ᜈ.ah* @this, b* @in)
	{
		if (seemWindowDC((ᜅ.t.ᜀ*)((nint)@this + 24)) && checkInsFlow(@this) && !fiber452((ᜅ.y*)@this, @in))
		{
			set1a0((ᜅ.t*)((nint)@this + 12), true);
		}
	}

	/// <summary>
	/// When hideMenu(28) is false, bit 256 of the int at offset 24 is cleared (-257 is ~256). The
	/// int at 1276 is copied to offset 20 only if it is positive.
	/// </summary>
	internal static void _setTemplate(ᜈ.ah* @this, ar* @out)
	{
		if (!hideMenu((void*)@out, 28u))
		{
			*(int*)((nint)@out + 24) = *(int*)((nint)@out + 24) & -257;
			if (*(int*)((nint)@this + 1276) > 0)
			{
				*(int*)((nint)@out + 20) = *(int*)((nint)@this + 1276);
			}
		}
	}

	/// <summary>
	/// When findRtfFileName holds and the cached int at 1992 is nonzero, that int is returned and
	/// two BGcolorTab entries are copied into inULONG. Otherwise message code 307 is sent and its
	/// result is returned.
	/// </summary>
	internal static int sendMeJustGUY(ᜈ.ah* @this, uint inULONG, int inINT)
	{
		int num = 0;
		if (findRtfFileName((ᜈ.ae*)((nint)@this + 1876)) && *(int*)((nint)@this + 1992) != 0)
		{
			num = *(int*)((nint)@this + 1992);
			mCopyvR1x10(inULONG, BGcolorTab(@this, 5u));
			mCopyvR0x10(inULONG, BGcolorTab(@this, 0u));
		}
		else
		{
			num = Send_EM_GETFIRSTVISIBLELINE(*(int*)((nint)@this + 4), 307u, inULONG, inINT);
		}
		return num;
	}

	/// <summary>
	/// Same as sendMeJustGUY except that the fallback sends message code 308.
	/// </summary>
	internal static int sendMeJustMETH(ᜈ.ah* @this, uint inULONG, int inINT)
	{
		int num = 0;
		if (findRtfFileName((ᜈ.ae*)((nint)@this + 1876)) && *(int*)((nint)@this + 1992) != 0)
		{
			num = *(int*)((nint)@this + 1992);
			mCopyvR1x10(inULONG, BGcolorTab(@this, 5u));
			mCopyvR0x10(inULONG, BGcolorTab(@this, 0u));
		}
		else
		{
			num = Send_EM_GETFIRSTVISIBLELINE(*(int*)((nint)@this + 4), 308u, inULONG, inINT);
		}
		return num;
	}

	/// <summary>
	/// The handle at 1976 is used only while istg returns nonzero. Once istg returns 0, the handle
	/// is zeroed, so later calls go straight to alreadyNew.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool sendMeJustCALL(ᜈ.ah* @this, uint @string, uint inLcharList, int offset, int* Column)
	{
		bool result = false;
		if (*(int*)((nint)@this + 1976) != 0)
		{
			if (istg(*(int*)((nint)@this + 1976)) != 0)
			{
				result = SendPrefix(*(int*)((nint)@this + 1976), @string, inLcharList, offset, Column);
				return result;
			}
			*(int*)((nint)@this + 1976) = 0;
		}
		result = alreadyNew((ᜅ.y*)@this, @string, inLcharList, offset, Column);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool pint(ᜈ.ah* @this, b* bitPosY)
	{
		bool b;
		bool @out = HideMenuSub1((ᜅ.y*)@this, bitPosY, false);
		b = @out;
		return b;
	}

	/// <summary>
	/// The old pointer is passed to yield386ProcUIConnectorIgnorantWrapper only when it is neither
	/// the new pointer nor the value getColorTablePtr returns; the new pointer is then stored.
	/// </summary>
	internal static ᜇ.aj* AssignStatMedia(ᜇ.aj* @this, s* media)
	{
		if (*(int*)@this != (nint)media && *(int*)@this != (nint)getColorTablePtr())
		{
			yield386ProcUIConnectorIgnorantWrapper(*(int*)@this);
		}
		*(int*)@this = (int)(nint)media;
		return @this;
	}

	internal static s* apnicEndOffset(ᜇ.aj* @this)
	{
		return (s*)(*(int*)@this);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool sAndRPresets(ᜇ.aj* @this)
	{
		return *(int*)@this != (nint)getColorTablePtr();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool isColorTablePtr(ᜇ.aj* @this)
	{
		return (nint)(uint)(*(int*)@this) == (nint)getColorTablePtr();
	}

	internal static int SendAwfulType(ᜅ.u* inst, void* reader, c* buffer, int start, int count, g* from, g* to)
	{
		// Forwards the int at offset 12 of inst as the first argument, along with every other
		// parameter unchanged.
		return StgArraySendCall(*(int*)((nint)inst + 12), reader, buffer, start, count, from, to);
	}

	internal static s* SendTypingStruct(ᜅ.u* local, void* rsection, int wheel)
	{
		// 8 + 4 * 5 is offset 28, the int that is passed to RCALL_SYS.
		return RCALL_SYS(*(int*)((nint)local + 8 + 4 * 5), rsection, wheel);
	}
}
