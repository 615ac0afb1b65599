/*
 * Low-level helpers that read and write fixed byte offsets inside native records. They cover
 * records made of two 28-byte parts and a trailing byte, a nearest-stop search over an integer
 * position table, and a device-context holder that remembers whether it opened the handle itself.
 * They also cover a window wrapper whose flag word tracks lost windows, pending requests, timers
 * and repeated send failures, plus a library record whose function slots sit at fixed offsets.
 * Most helpers update state in place and return the same pointer or a success flag.
 */
using System;

internal partial class Module1
{
	internal static unsafe void SetFirst(ᜉ.គ* record, int value)
	{
		ᜁ((ᜉ.bd*)record, value);
	}

	/// <summary>
	/// The record keeps its first part at offset 0 and its second part at offset 28. Each SetSecond
	/// helper forwards to that second part, with uint and int overloads routed to matching
	/// overloads.
	/// </summary>
	internal static unsafe void ApplySecond(ᜉ.គ* record, ᜉ.ក* source)
	{
		ᜀ((ᜉ.ខ*)((nint)record + 28), source);
	}

	internal static unsafe void SetSecondA(ᜉ.គ* record, uint value)
	{
		ᜀ((ᜉ.ខ*)((nint)record + 28), value);
	}

	internal static unsafe void SetSecondB(ᜉ.គ* record, uint value)
	{
		ᜁ((ᜉ.ខ*)((nint)record + 28), value);
	}

	internal static unsafe void SetSecondA(ᜉ.គ* record, int value)
	{
		ᜀ((ᜉ.ខ*)((nint)record + 28), value);
	}

	internal static unsafe void SetSecondB(ᜉ.គ* record, int value)
	{
		ᜁ((ᜉ.ខ*)((nint)record + 28), value);
	}

	internal static unsafe void SetSecondC(ᜉ.គ* record, int value)
	{
		ᜂ((ᜉ.ខ*)((nint)record + 28), value);
	}

	internal static unsafe void SetSecondD(ᜉ.គ* record, int value)
	{
		ᜃ((ᜉ.ខ*)((nint)record + 28), value);
	}

	/// <summary>
	/// The releasable part of the item lives at offset 16.
	/// </summary>
	internal static unsafe void ReleaseContent(ᜉ.ត* item)
	{
		ᜀ((ᜉ.ba*)((nint)item + 16));
	}

	internal static unsafe void SetOptionBit4(ᜉ.ង.ᜀ* options)
	{
		*(int*)options = *(int*)options | 4;
	}

	internal static unsafe bool HasOptionBit4(ᜉ.ង.ᜀ* options)
	{
		return (*(int*)options & 4) != 0;
	}

	/// <summary>
	/// Stores the raw value as the whole option word, replacing any bits set earlier.
	/// </summary>
	internal static unsafe ᜉ.ង.ᜀ* InitOptions(ᜉ.ង.ᜀ* options, uint value)
	{
		*(int*)options = (int)value;
		return options;
	}

	/// <summary>
	/// Searches only when aml(record) is nonzero. Any hit is tagged with kind 7 in the first int of
	/// result, overwriting whatever kind was there.
	/// </summary>
	internal static unsafe uint FindPosition(ᜉ.ឋ* context, ᜉ.គ* record, int target, int tolerance, ᜉ.ក* source, ᜉ.ជ* result)
	{
		uint found = 0u;
		if (aml(record) != 0u)
		{
			found = ᜀ(context, aeh(record), aml(record) + 1u, target, tolerance, source, result);
			if (found != 0u && result != null)
			{
				*(int*)result = 7;
			}
		}
		return found;
	}

	/// <summary>
	/// Returns a 1-based-plus-one index (table index + 1), or 0 when nothing is within range.
	/// Positions are read from the table with the record offset subtracted. The early break on the
	/// first position above target means the table is expected in ascending order.
	/// </summary>
	internal static unsafe uint FindNearestStop(ᜉ.ឋ* context, ᜉ.គ* record, int target, int tolerance, ᜉ.ជ* result)
	{
		ᜉ.be* positions = null;
		int offset = 0;
		uint found = 0u;
		uint count = aeg(record);
		if (count != 0u)
		{
			positions = aef(record);
			offset = amk(record);
			if (result != null)
			{
				// A caller-supplied result overrides the tolerance argument with its own stored
				// tolerance at offset 8.
				tolerance = *(int*)((nint)result + 8);
			}
			// Distances must be strictly below tolerance + 1, so tolerance itself is inclusive. A
			// tolerance of -1 becomes 0 and selects the exact-match loop. For example, tolerance 5
			// accepts distances 0 to 5.
			tolerance = tolerance + 1;
			if (tolerance != 0)
			{
				// Example with positions 10, 20, 30 and target 22, tolerance 6 after the
				// increment: 20 gives distance 2 (found = 3), then 30 gives distance 8 and breaks,
				// so the result is 3 with distance 2.
				for (uint index = 1u; index <= count; index++)
				{
					int position = *(int*)((nint)positions + (int)(index * 4u)) - offset;
					if (target < position)
					{
						int distance = position - target;
						if (distance < tolerance)
						{
							// Shrinking the tolerance makes later candidates win only if they are
							// strictly closer, so ties keep the earlier position.
							tolerance = distance;
							found = index + 1u;
						}
						break;
					}
					if (target > position)
					{
						int distance = target - position;
						if (distance < tolerance)
						{
							tolerance = distance;
							found = index + 1u;
						}
					}
					else
					{
						tolerance = 0;
						found = index + 1u;
						break;
					}
				}
			}
			else
			{
				for (uint index = 1u; index <= count; index++)
				{
					int position = *(int*)((nint)positions + (int)(index * 4u)) - offset;
					if (position == target)
					{
						found = index + 1u;
						break;
					}
				}
			}
		}
		// Writes kind 8, the best distance, the found value, and the signed offset of target from
		// the matched position. The found * 4 - 4 read is the same entry the loop read at index *
		// 4.
		if (found != 0u && result != null)
		{
			*(int*)result = 8;
			*(int*)((nint)result + 8) = tolerance;
			*(int*)((nint)result + 4) = (int)found;
			*(int*)((nint)result + 12) = target - (*(int*)((nint)positions + (int)(found * 4u) - 4) - offset);
		}
		return found;
	}

	/// <summary>
	/// Copies all 28 bytes, then zeroes the first int so the target does not carry over that field;
	/// self-assignment is skipped.
	/// </summary>
	internal static unsafe void ShallowCopyFirst(ᜉ.bd* target, ᜉ.bd* source)
	{
		if ((nint)target != (nint)source)
		{
			ᜀ((void*)target, (void*)source, 28u);
			*(int*)target = 0;
		}
	}

	internal static unsafe void ShallowCopySecond(ᜉ.ខ* target, ᜉ.ខ* source)
	{
		if ((nint)target != (nint)source)
		{
			ᜀ((void*)target, (void*)source, 28u);
			*(int*)target = 0;
		}
	}

	/// <summary>
	/// Copies both 28-byte parts and the byte at offset 56 that follows them.
	/// </summary>
	internal static unsafe void ShallowCopyRecord(ᜉ.គ* target, ᜉ.គ* source)
	{
		if ((nint)target != (nint)source)
		{
			ShallowCopyFirst((ᜉ.bd*)target, (ᜉ.bd*)source);
			ShallowCopySecond((ᜉ.ខ*)((nint)target + 28), (ᜉ.ខ*)((nint)source + 28));
			*(byte*)((nint)target + 56) = *(byte*)((nint)source + 56);
		}
	}

	/// <summary>
	/// Same as the 28-byte copies, but for the 32-byte extra part.
	/// </summary>
	internal static unsafe void ShallowCopyExtra(ᜉ.ឃ* target, ᜉ.ឃ* source)
	{
		if ((nint)target != (nint)source)
		{
			ᜀ((void*)target, (void*)source, 32u);
			*(int*)target = 0;
		}
	}

	internal static unsafe bool HasOptionBit16(ᜉ.ង.ᜀ* options)
	{
		return (*(int*)options & 16) != 0;
	}

	internal static unsafe bool HasOptionBit32(ᜉ.ង.ᜀ* options)
	{
		return (*(int*)options & 32) != 0;
	}

	/// <summary>
	/// The layout has the handle at 0, a window value at 4, the owner at 8, an int at 12, two
	/// queried values at 16 and 20, and a one-byte flag at 24.
	/// </summary>
	internal static unsafe ᜉ.ឌ* InitDeviceContext(ᜉ.ឌ* context, ᜉ.az* owner)
	{
		*(int*)context = 0;
		*(int*)((nint)context + 4) = 0;
		ᜀ((ᜉ.az*)((nint)context + 8), owner);
		*(int*)((nint)context + 12) = 0;
		*(sbyte*)((nint)context + 24) = 0;
		*(int*)((nint)context + 16) = 0;
		*(int*)((nint)context + 20) = 0;
		return context;
	}

	/// <summary>
	/// Clears the cached state, then obtains a handle for the window through act unless the window
	/// value is -1. The values at 16 and 20 are filled from ᜀ(handle, 88) and ᜀ(handle, 90) only
	/// when a handle exists.
	/// </summary>
	internal static unsafe bool OpenForWindow(ᜉ.ឌ* context, b* window)
	{
		bool opened = false;
		*(int*)((nint)context + 12) = 0;
		*(int*)((nint)context + 16) = 0;
		*(int*)((nint)context + 20) = 0;
		*(sbyte*)((nint)context + 24) = 0;
		*(int*)((nint)context + 4) = (int)window;
		if (*(int*)((nint)context + 4) != -1)
		{
			*(int*)context = act(*(int*)((nint)context + 4));
		}
		if (*(int*)context != 0)
		{
			*(int*)((nint)context + 16) = ᜀ(*(int*)context, 88);
			*(int*)((nint)context + 20) = ᜀ(*(int*)context, 90);
			opened = true;
		}
		return opened;
	}

	/// <summary>
	/// Takes an existing handle and marks the window slot -1. ReleaseDeviceContext then only clears
	/// the handle instead of passing it back with a window.
	/// </summary>
	internal static unsafe bool AttachDeviceContext(ᜉ.ឌ* context, c* deviceContext)
	{
		bool attached = false;
		*(int*)((nint)context + 12) = 0;
		*(int*)((nint)context + 16) = 0;
		*(int*)((nint)context + 20) = 0;
		*(sbyte*)((nint)context + 24) = 0;
		*(int*)((nint)context + 4) = -1;
		*(int*)context = (int)deviceContext;
		if (*(int*)context != 0)
		{
			*(int*)((nint)context + 16) = ᜀ(*(int*)context, 88);
			*(int*)((nint)context + 20) = ᜀ(*(int*)context, 90);
			attached = true;
		}
		return attached;
	}

	internal static unsafe void ReleaseDeviceContext(ᜉ.ឌ* context)
	{
		// Only handles obtained through OpenForWindow, which have a real window value, are
		// returned through ᜀ. Attached ones are just forgotten.
		if (*(int*)context != 0 && *(int*)((nint)context + 4) != -1)
		{
			ᜀ(*(int*)((nint)context + 4), *(int*)context);
		}
		*(int*)context = 0;
	}

	internal static unsafe void ResetMapping(ᜉ.ឌ* context)
	{
		// The (0, 0, 0) calls run once per open or attach, because both reset the flag at 24. The
		// (1, 1, 0) calls run on every call.
		if (*(byte*)((nint)context + 24) == 0)
		{
			ᜀ(*(int*)context, 0, 0, 0);
			ᜁ(*(int*)context, 0, 0, 0);
			*(sbyte*)((nint)context + 24) = 1;
		}
		ᜀ(*(int*)context, 1, 1, 0);
		ᜁ(*(int*)context, 1, 1, 0);
	}

	/// <summary>
	/// Clears the target with ᜀ first. In copy mode it then duplicates the bytes and zeroes the
	/// first two ints, so those two fields are not shared with source.
	/// </summary>
	internal static unsafe ᜉ.bd* AssignFirst(ᜉ.bd* target, ᜉ.bd* source, bool move)
	{
		if ((nint)target != (nint)source)
		{
			ᜀ(target);
			if (move)
			{
				MoveFirst(target, source);
			}
			else
			{
				ᜀ((void*)target, (void*)source, 28u);
				*(int*)target = 0;
				*(int*)((nint)target + 4) = 0;
			}
		}
		return target;
	}

	/// <summary>
	/// Prepares the target with ᜁ, takes the 28 bytes, then calls ᜀ on the source. The same order
	/// is used for the second and extra parts.
	/// </summary>
	internal static unsafe void MoveFirst(ᜉ.bd* target, ᜉ.bd* source)
	{
		if ((nint)target != (nint)source)
		{
			ᜁ(target);
			ᜀ((void*)target, (void*)source, 28u);
			ᜀ(source);
		}
	}

	internal static unsafe void MoveSecond(ᜉ.ខ* target, ᜉ.ខ* source)
	{
		if ((nint)target != (nint)source)
		{
			ᜁ(target);
			ᜀ((void*)target, (void*)source, 28u);
			ᜀ(source);
		}
	}

	internal static unsafe void MoveExtra(ᜉ.ឃ* target, ᜉ.ឃ* source)
	{
		if ((nint)target != (nint)source)
		{
			ᜁ(target);
			ᜀ((void*)target, (void*)source, 32u);
			ᜀ(source);
		}
	}

	/// <summary>
	/// The composite holds the 32-byte extra part at 0, a record at 32, and 186 more bytes from
	/// offset 89. Option bit 16 chooses ᜀ over the shallow copy for the extra part, and option bit
	/// 32 chooses aek for the record. The 186-byte tail is always copied as raw bytes.
	/// </summary>
	internal static unsafe void CopyComposite(ᜉ.ង* target, ᜉ.ង* source, ᜉ.ង.ᜀ* options)
	{
		if ((nint)target != (nint)source)
		{
			if (HasOptionBit16(options))
			{
				ᜀ((ᜉ.ឃ*)target, (ᜉ.ឃ*)source);
			}
			else
			{
				ShallowCopyExtra((ᜉ.ឃ*)target, (ᜉ.ឃ*)source);
			}
			if (HasOptionBit32(options))
			{
				aek((ᜉ.គ*)((nint)target + 32), (ᜉ.គ*)((nint)source + 32));
			}
			else
			{
				ShallowCopyRecord((ᜉ.គ*)((nint)target + 32), (ᜉ.គ*)((nint)source + 32));
			}
			ᜀ((void*)((nint)target + 89), (void*)((nint)source + 89), 186u);
		}
	}

	/// <summary>
	/// Allocates 4 bytes more than the character data, for example 14 bytes for 5 chars, but copies
	/// only length * 2 bytes. Returns null without copying when allocation fails.
	/// </summary>
	internal static unsafe char* DuplicateChars(char* text, uint length)
	{
		uint byteCount = length * 2u;
		char* copy = (char*)qw(byteCount + 4u, 8u);
		if (copy != null)
		{
			ᜀ((void*)copy, (void*)text, byteCount);
		}
		return copy;
	}

	/// <summary>
	/// The two size fields are copied from offsets 12 and 16 even when wl reports failure.
	/// </summary>
	internal static unsafe bool TryGetSize(ᜅ.r* source, ᝆ* size)
	{
		bool succeeded = wl(source);
		*(int*)size = *(int*)((nint)source + 12);
		*(int*)((nint)size + 4) = *(int*)((nint)source + 16);
		return succeeded;
	}

	internal static unsafe uint GetWindowData(ᜅ.t* window)
	{
		return (uint)(*(int*)((nint)window + 448));
	}

	internal static unsafe bool HasOptionFlag(ᜅ.w* options)
	{
		return (*(int*)options & 4) != 0;
	}

	internal static unsafe uint GetItemValue(ᜅ.y* item)
	{
		return (uint)(*(int*)((nint)item + 1872));
	}

	internal static unsafe void DisposeBuffer(ᜁ.cq* buffer)
	{
		ReleaseBuffer(buffer);
	}

	internal static unsafe byte* GetBuffer(ᜁ.cq* buffer)
	{
		return (byte*)*(int*)buffer;
	}

	internal static unsafe ᝐ* GetHandle(ᜇ.cr* holder)
	{
		return (ᝐ*)*(int*)holder;
	}

	internal static unsafe bool IsHandleSet(ᜇ.cr* holder)
	{
		return *(int*)holder != (nint)NullHandle();
	}

	/// <summary>
	/// The first int of the buffer is the data pointer, and it is freed only when nonzero;
	/// FreeBlock ignores its allocator argument.
	/// </summary>
	internal static unsafe void ReleaseBuffer(ᜁ.cq* buffer)
	{
		if (*(int*)buffer != 0)
		{
			FreeBlock(AsAllocator((ᜁ.ct*)buffer), (byte*)*(int*)buffer);
		}
	}

	internal static unsafe ᝐ* NullHandle()
	{
		return null;
	}

	internal static unsafe void FreeBlock(ᜁ.cs* allocator, byte* block)
	{
		ᜁ((void*)block);
	}

	internal static unsafe ᜁ.cs* AsAllocator(ᜁ.ct* holder)
	{
		return (ᜁ.cs*)holder;
	}

	internal static unsafe ᜁ.cq* InitBuffer(ᜁ.cq* buffer, byte* data)
	{
		InitHolder((ᜁ.ct*)buffer, data);
		return buffer;
	}

	internal static unsafe ᜁ.ct* InitHolder(ᜁ.ct* holder, byte* data)
	{
		InitAllocator((ᜁ.cs*)holder);
		*(int*)holder = (int)data;
		return holder;
	}

	internal static unsafe ᜁ.cs* InitAllocator(ᜁ.cs* allocator)
	{
		return allocator;
	}

	internal static unsafe void ClearEntry(ᜅ.ᝏ* entry)
	{
		ᜀ((void*)entry, 0, 32u);
	}

	/// <summary>
	/// Zeroes 84 bytes starting at 68, then writes the kind as a 16-bit value at 68 and all bits
	/// set in the 16-bit slot at 70.
	/// </summary>
	internal static unsafe void ResetRequest(ᜅ.q* request, uint kind)
	{
		ᜀ((void*)((nint)request + 68), 0, 84u);
		*(short*)((nint)request + 68) = (short)kind;
		*(short*)((nint)request + 70) = unchecked((short)65535);
	}

	internal static unsafe void StartRequest(ᜅ.q* request, uint id)
	{
		ᜀ(request);
		*(int*)request = (int)id;
	}

	/// <summary>
	/// Window flag bits used in this file: 2, 4, 8 timer, 16 pending, 32 sends disabled, 64 window
	/// lost, with bit 1 set and cleared together with 64.
	/// </summary>
	internal static unsafe void SetFlagTwo(ᜅ.t.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags | 2;
	}

	internal static unsafe void ClearFlagTwo(ᜅ.t.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags & -3;
	}

	internal static unsafe void SetFlagFour(ᜅ.t.ᜀ* flags, bool enabled)
	{
		if (enabled)
		{
			*(int*)flags = *(int*)flags | 4;
		}
		else
		{
			*(int*)flags = *(int*)flags & -5;
		}
	}

	internal static unsafe void ClearFlagFour(ᜅ.t.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags & -5;
	}

	internal static unsafe void SetTimerFlag(ᜅ.t.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags | 8;
	}

	internal static unsafe void ClearTimerFlag(ᜅ.t.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags & -9;
	}

	internal static unsafe bool HasTimerFlag(ᜅ.t.ᜀ* flags)
	{
		return (*(int*)flags & 8) != 0;
	}

	internal static unsafe void SetPendingFlag(ᜅ.t.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags | 16;
	}

	internal static unsafe void ClearPendingFlag(ᜅ.t.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags & -17;
	}

	internal static unsafe bool HasPendingFlag(ᜅ.t.ᜀ* flags)
	{
		return (*(int*)flags & 16) != 0;
	}

	internal static unsafe void SetSendDisabled(ᜅ.t.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags | 32;
	}

	internal static unsafe bool IsSendDisabled(ᜅ.t.ᜀ* flags)
	{
		return (*(int*)flags & 32) != 0;
	}

	internal static unsafe bool HasWindowLostFlag(ᜅ.t.ᜀ* flags)
	{
		return (*(int*)flags & 64) != 0;
	}

	/// <summary>
	/// The mask -127 clears bits 2 through 64 and keeps bit 1.
	/// </summary>
	internal static unsafe void ClearStateFlags(ᜅ.t.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags & -127;
	}

	internal static unsafe void SetWindowLostFlags(ᜅ.t.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags | 65;
	}

	internal static unsafe void ClearWindowLostFlags(ᜅ.t.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags & -66;
	}

	internal static unsafe ᜅ.t.ᜀ* ResetWindowFlags(ᜅ.t.ᜀ* flags)
	{
		*(int*)flags = 0;
		return flags;
	}

	internal static unsafe ᜅ.t.ᜀ* CopyWindowFlags(ᜅ.t.ᜀ* flags, uint* source)
	{
		*(int*)flags = *(int*)source;
		return flags;
	}

	internal static unsafe void SetWindowDataA(ᜅ.t* window, uint value)
	{
		*(int*)((nint)window + 436) = (int)value;
	}

	internal static unsafe void SetWindowDataB(ᜅ.t* window, uint value)
	{
		*(int*)((nint)window + 440) = (int)value;
	}

	internal static unsafe uint QueryWindow(b* window, int index)
	{
		return atf(window, index);
	}

	/// <summary>
	/// Besides testing the handle with acu, this detects loss. On a failed check it calls ᜀ(window,
	/// 0) and sets bits 1 and 64, which GetLostState later reports.
	/// </summary>
	internal static unsafe bool IsWindowAlive(ᜅ.t* window)
	{
		if (*(int*)window == 0)
		{
			return false;
		}
		if (acu(*(int*)window) != 0)
		{
			return true;
		}
		ᜀ(window, 0);
		SetWindowLostFlags((ᜅ.t.ᜀ*)((nint)window + 12));
		return false;
	}

	/// <summary>
	/// Returns 0 while the window is alive. Otherwise it returns 2 when bit 64 is pending and 1
	/// when it is not, for example for a handle that was already zero. Clearing bits 1 and 64 makes
	/// a second report return 1.
	/// </summary>
	internal static unsafe ᜅ.t.ᜁ GetLostState(ᜅ.t* window)
	{
		ᜅ.t.ᜁ state = (ᜅ.t.ᜁ)0;
		if (!IsWindowAlive(window))
		{
			if (HasWindowLostFlag((ᜅ.t.ᜀ*)((nint)window + 12)))
			{
				state = (ᜅ.t.ᜁ)2;
			}
			else
			{
				state = (ᜅ.t.ᜁ)1;
			}
			ClearWindowLostFlags((ᜅ.t.ᜀ*)((nint)window + 12));
		}
		return state;
	}

	/// <summary>
	/// Each successful send resets the failure count at offset 8. Failures on a live window
	/// increment it, and the tenth in a row sets bit 32, after which every send returns false
	/// without trying.
	/// </summary>
	internal static unsafe bool TrySend(ᜅ.t* window, uint message, uint wParam, int lParam, int* result)
	{
		if (*(int*)window == 0 || IsSendDisabled((ᜅ.t.ᜀ*)((nint)window + 12)))
		{
			return false;
		}
		if (ᜀ(*(int*)window, message, wParam, lParam, result))
		{
			*(int*)((nint)window + 8) = 0;
			return true;
		}
		if (IsWindowAlive(window))
		{
			uint failures = (uint)(*(int*)((nint)window + 8) + 1);
			*(int*)((nint)window + 8) = (int)failures;
			if (failures >= 10u)
			{
				SetSendDisabled((ᜅ.t.ᜀ*)((nint)window + 12));
			}
		}
		return false;
	}

	internal static unsafe void CheckWindow(ᜅ.t* window)
	{
		// Probes liveness only for a nonzero handle that differs from ql() and for which att
		// returns null.
		if (*(int*)window != 0 && *(int*)window != (nint)ql() && att(*(int*)window) == null)
		{
			IsWindowAlive(window);
		}
	}

	/// <summary>
	/// Bit 2 is cleared before anything else, even when the window turns out to be gone. With
	/// sendFirst, a nonzero zd result ends the call without the TrySend.
	/// </summary>
	internal static unsafe void RequestUpdate(ᜅ.t* window, bool sendFirst)
	{
		ClearFlagTwo((ᜅ.t.ᜀ*)((nint)window + 12));
		if (!IsWindowAlive(window))
		{
			return;
		}
		if (sendFirst)
		{
			if (zd(*(int*)window, 1157u, 1024u, 0) != 0)
			{
				return;
			}
			if (!IsWindowAlive(window))
			{
				return;
			}
		}
		TrySend(window, 1157u, 1024u, 0, null);
	}

	internal static unsafe bool Redraw(ᜅ.t* window, uint options)
	{
		if (*(int*)window == 0)
		{
			return false;
		}
		// On failure, the liveness probe records a lost window but the result stays false.
		if (ᜀ(*(int*)window, 0, 0, options) != 0)
		{
			return true;
		}
		IsWindowAlive(window);
		return false;
	}

	internal static unsafe bool RefreshClientRect(ᜅ.t* window)
	{
		if (*(int*)window == 0)
		{
			return false;
		}
		if (ᜀ(*(int*)window, (g*)((nint)window + 360)) != 0)
		{
			return true;
		}
		IsWindowAlive(window);
		return false;
	}

	internal static unsafe bool ReadWindowRect(ᜅ.t* window, g* rect)
	{
		if (*(int*)window == 0)
		{
			return false;
		}
		if (ᜁ(*(int*)window, rect) != 0)
		{
			return true;
		}
		IsWindowAlive(window);
		return false;
	}

	internal static unsafe bool MapPoints(ᜅ.t* window, b* target, ᝋ* points, uint count)
	{
		if (*(int*)window == 0)
		{
			return false;
		}
		// Resets a value with sc(0) before the call. A zero result followed by pw() still being
		// zero counts as success, not as an error.
		sc(0u);
		if (ᜀ(*(int*)window, target, points, count) != 0)
		{
			return true;
		}
		if (pw() == 0u)
		{
			return true;
		}
		IsWindowAlive(window);
		return false;
	}

	internal static unsafe bool GetMinMaxInfo(ᜅ.t* window, ឨ* info)
	{
		// The info pointer travels as the lParam. On failure the 40 bytes are zeroed so callers
		// never read leftover data.
		bool succeeded = TrySend(window, 36u, 0u, (int)info, null);
		if (!succeeded)
		{
			ᜀ((void*)info, 0, 40u);
		}
		return succeeded;
	}

	internal static unsafe void StartTimer(ᜅ.t* window, uint id)
	{
		ᜁ(window, false);
		ClearEntry((ᜅ.ᝏ*)((nint)window + 16));
		*(int*)((nint)window + 16) = (int)id;
		// At or above 1400 in the window value at offset 4, the timer flag is set and MatchTimer
		// accepts any id.
		if ((uint)(*(int*)((nint)window + 4)) >= 1400u)
		{
			SetTimerFlag((ᜅ.t.ᜀ*)((nint)window + 12));
		}
	}

	internal static unsafe bool MatchTimer(ᜅ.t* window, uint id)
	{
		// A match clears the stored entry and the pending bit 16, not the timer bit 8.
		bool matched = (uint)(*(int*)((nint)window + 4)) >= 1400u || (int)id == *(int*)((nint)window + 16);
		if (matched)
		{
			ClearEntry((ᜅ.ᝏ*)((nint)window + 16));
			ClearPendingFlag((ᜅ.t.ᜀ*)((nint)window + 12));
		}
		return matched;
	}

	internal static unsafe void BeginRequest(ᜅ.t* window, uint id)
	{
		StartRequest((ᜅ.q*)((nint)window + 48), id);
		SetPendingFlag((ᜅ.t.ᜀ*)((nint)window + 12));
		ᜁ(window, false);
	}

	/// <summary>
	/// Only the id stored by BeginRequest ends the request; other ids leave the pending flag set.
	/// </summary>
	internal static unsafe bool EndRequest(ᜅ.t* window, uint id)
	{
		if ((int)id == *(int*)((nint)window + 48))
		{
			ClearPendingFlag((ᜅ.t.ᜀ*)((nint)window + 12));
			ᜁ((ᜅ.q*)((nint)window + 48));
			return true;
		}
		return false;
	}

	internal static unsafe bool SetCommand(ᜅ.t* window, uint id)
	{
		// The command slot is reset before the id check, so an id of 0 leaves it empty and returns
		// false.
		ᜀ((ᜅ.q*)((nint)window + 204));
		if (id == 0u)
		{
			return false;
		}
		*(int*)((nint)window + 204) = (int)id;
		return nb(window);
	}

	internal static unsafe bool ClearCommand(ᜅ.t* window, uint id)
	{
		if ((int)id == *(int*)((nint)window + 204))
		{
			ᜀ((ᜅ.q*)((nint)window + 204));
			return true;
		}
		return false;
	}

	internal static unsafe void SetLoadedFlag(ᜅ.u.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags | 1;
	}

	internal static unsafe void ClearLoadedFlag(ᜅ.u.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags & -2;
	}

	internal static unsafe ᜅ.u.ᜀ* ResetLibraryFlags(ᜅ.u.ᜀ* flags)
	{
		*(int*)flags = 0;
		return flags;
	}

	/// <summary>
	/// Function slots form a 32-byte table at offset 8. Slot n is read from offset 8 + 4n and
	/// passed to the matching invoker.
	/// </summary>
	internal static unsafe int InvokeSlot0(ᜅ.u* library, void* argument)
	{
		return ᜆ(*(int*)((nint)library + 8), argument);
	}

	internal static unsafe int InvokeSlot2(ᜅ.u* library, char* first, int firstLength, char* second, int secondLength, char* third, int thirdLength)
	{
		return ᜇ(*(int*)((nint)library + 16), first, firstLength, second, secondLength, third, thirdLength);
	}

	internal static unsafe int InvokeSlot3(ᜅ.u* library, void* argument, int first, int second, int third, uint* result)
	{
		return ᜈ(*(int*)((nint)library + 20), argument, first, second, third, result);
	}

	internal static unsafe uint InvokeSlot4(ᜅ.u* library, void* argument, int value)
	{
		return ᜉ(*(int*)((nint)library + 24), argument, value);
	}

	internal static unsafe int InvokeSlot6(ᜅ.u* library)
	{
		return ᜊ(*(int*)((nint)library + 32));
	}

	internal static unsafe void* InvokeSlot7(ᜅ.u* library, b* window, char* text)
	{
		return ᜋ(*(int*)((nint)library + 36), window, text);
	}

	internal static unsafe uint InvokeWithContext(ᜅ.u* library, int value)
	{
		void* context;
		// The stored context at offset 40 is passed only when ᜀ(library) is true; otherwise slot 4
		// receives null.
		if (ᜀ(library))
		{
			context = (void*)*(int*)((nint)library + 40);
		}
		else
		{
			context = null;
		}
		return InvokeSlot4(library, context, value);
	}

	internal static unsafe ᜅ.u.ᜁ IncrementStage(ᜅ.u.ᜁ* stage)
	{
		*(int*)stage = *(int*)stage + 1;
		return (ᜅ.u.ᜁ)(*(int*)stage);
	}

	internal static unsafe ᜅ.u* InitLibrary(ᜅ.u* library)
	{
		*(int*)library = 0;
		*(int*)((nint)library + 4) = 0;
		*(int*)((nint)library + 40) = 0;
		*(int*)((nint)library + 44) = 0;
		ResetLibraryFlags((ᜅ.u.ᜀ*)((nint)library + 48));
		*(int*)((nint)library + 52) = 0;
		ᜀ((void*)((nint)library + 8), 0, 32u);
		ᜀ((void*)((nint)library + 56), 0, 52u);
		return library;
	}

	/// <summary>
	/// The handle at offset 4 marks a loaded library. The slot table is zeroed before qx releases
	/// the handle, and clearing the handle makes a repeated call do nothing.
	/// </summary>
	internal static unsafe void UnloadLibrary(ᜅ.u* library)
	{
		if (*(int*)((nint)library + 4) != 0)
		{
			ᜄ(library);
			ᜀ((void*)((nint)library + 8), 0, 32u);
			qx(*(int*)((nint)library + 4));
			*(int*)((nint)library + 4) = 0;
		}
	}

	/// <summary>
	/// Increments in place and returns the new value.
	/// </summary>
	internal static unsafe ᜅ.ᜩ IncrementCounter(ᜅ.ᜩ* counter)
	{
		*(int*)counter = *(int*)counter + 1;
		return (ᜅ.ᜩ)(*(int*)counter);
	}
}
