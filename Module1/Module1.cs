/*
 * Converts between packed 24-bit colour values and hue/saturation/lightness, blends two packed
 * colours, and supplies low-level helpers that work on raw pointers. The helpers include
 * allocation wrappers that route failure to OutOfMemory, a lazily filled string slot beside a
 * converted value, bit-flag accessors, copy and compare of 56-byte blocks, window-state routines
 * that read fixed byte offsets of one object, and a vector of 16-byte elements with iterator
 * arithmetic. Almost every helper reads or writes 32-bit fields at fixed offsets, so callers must
 * pass memory with exactly those layouts. The flag word at offset 1848 of a window object is
 * shared: disable_parent and enable_parent change it, while WindowHandle and IsFcFlag_Deleteing
 * read it, so disable and enable calls must come in matched pairs.
 */
using System;

static partial class Module1
{

    /// <summary>
    /// Keeps only the low 16 bits of each argument and puts HiWord above LoWord; for example,
    /// MakeDWord(0x12345, 0x6789) gives 0x23456789.
    /// </summary>
    public static uint MakeDWord(uint HiWord, uint LoWord)
    {
        return (uint)(ushort)(HiWord & 0xffff) << 16 | (ushort)(LoWord & 0xffff);
    }

    /// <summary>
    /// Copies only the first 32-bit field of right into left and returns left, so calls can be
    /// chained.
    /// </summary>
    public unsafe static ᜃ.ᜉ.ᜀ* assign___1(ᜃ.ᜉ.ᜀ* left, ᜃ.ᜉ.ᜀ* right)
    {
        *(int*)left = *(int*)right;
        return left;
    }

    /// <summary>
    /// Unpacks the low, second and third bytes of valor as the three channels and writes hue and
    /// saturation in [0, 1) and lightness in [0, 1] through the pointers. All three pointers must
    /// be writable.
    /// </summary>
    public unsafe static void RGBtoHLS(uint valor, double* pH, double* pS, double* pL)
    {
        uint B;
        uint B3;
        uint R;
        int maxBR;
        double v;
        uint minBR;
        double m;
        double vm;
        double r2;
        double g2;
        double b2;
        R = (byte)valor;
        B3 = (byte)(ushort)((ushort)valor >> 8);
        B = (byte)((uint)valor >> 16);

        // maxBR is the larger of the upper two bytes, so the test below picks the maximum of all
        // three channels.
        if (B3 > B)
            maxBR = (int)B3;
        else
            maxBR = (int)B;

        if (R > maxBR)
            v = (double)R;
        else if (B3 > B)
            v = (double)B3;
        else
            v = (double)B;

        if (B3 < B)
            minBR = (uint)B3;
        else
            minBR = (uint)B;

        if (R < minBR)
            m = (double)R;
        else if (B3 < B)
            m = (double)B3;
        else
            m = (double)B;

        // Lightness is (max + min) / 510, the midpoint of the extremes scaled to 0..1. For
        // example, 0x0000FF gives max 255 and min 0, so L is 0.5.
        vm = v + m;
        *pL = vm / 510d;
        // Grey inputs have no chroma, so hue and saturation are set to zero, which also avoids
        // dividing by max - min = 0 below.
        if (v == m)
        {
            *pS = 0d;
            *pH = 0d;
        }
        else
        {
            r2 = R / 255d;
            g2 = B3 / 255d;
            b2 = B / 255d;
            // vm now holds the chroma (max - min) scaled to 0..1; it is the divisor for both
            // saturation and hue.
            vm = (v - m) / 255d;
            // Saturation divides the chroma by the sum of the extremes at low lightness and by 2
            // minus that sum at high lightness, so it stays within 0..1. For 0x0000FF, the result
            // is 1 / 1 = 1.
            if (*pL <= 0.5)
                *pS = vm / ((v + m) / 255d);
            else
                *pS = vm / (2d - (v + m) / 255d);
            // The hue sector depends on which channel holds the maximum. A low-byte maximum gives
            // a sector around 0, a second-byte maximum one around 1/3, and a third-byte maximum
            // one around 2/3. Ties resolve in that order.
            if (R == v)
                *pH = (g2 - b2) / vm / 6d;
            else if (B3 == v)
                *pH = ((b2 - r2) / vm + 2d) / 6d;
            else
                *pH = ((r2 - g2) / vm + 4d) / 6d;
            // The low-byte sector can come out negative, for example when the third byte exceeds
            // the second, so it is wrapped into [0, 1).
            if (*pH < 0d)
                *pH = *pH + 1d;
        }
    }

    /// <summary>
    /// Returns one channel's intensity for hue position h from the two lightness bounds m1 and m2
    /// that HLStoRGB computes.
    /// </summary>
    public static double HLStoVal(double m1, double m2, double h)
    {
        double HLStoVal = default;
        // One wrap step brings h back into [0, 1]. This is enough for the offsets of ±1/3 that
        // HLStoRGB adds to a hue in [0, 1).
        if (h < 0.0)
            h = h + 1d;
        if (h > 1.0)
            h = h - 1d;
        // Piecewise profile: the value rises linearly from m1 to m2 on [0, 1/6), holds at m2 until
        // 1/2, falls back to m1 by 2/3, and stays at m1 for the rest.
        if (h < 2d / 12d)
            HLStoVal = m1 + (m2 - m1) * h * 6d;
        else if (h < 1d / 2d)
            HLStoVal = m2;
        else if (h < 8d / 12d)
            HLStoVal = m1 + (m2 - m1) * (8d / 12d - h) * 6d;
        else
        return m1;
    }

    /// <summary>
    /// Inverse of RGBtoHLS, with H, S and L expected in 0..1. It packs the channel computed at H +
    /// 1/3 into the low byte, H into the second byte and H - 1/3 into the third, the same byte
    /// layout that RGBtoHLS reads.
    /// </summary>
    public static uint HLStoRGB(double H, double S, double L)
    {
        double B, G, R, m1, m2;
        // Zero saturation means grey, so every channel equals the lightness.
        if (S == 0.0)
        {
            R = L;
            G = R;
            B = G;
        }
        else
        {
            // m2 is the upper bound of the channel range and m1 mirrors it around L. For example,
            // L = 0.5 and S = 1 give m2 = 1 and m1 = 0, while L = 0.75 and S = 0.5 give m2 = 0.875
            // and m1 = 0.625.
            if (L < 0.5)
                m2 = L * (1d + S);
            else
                m2 = L + S - L * S;
            m1 = 2d * L - m2;
            B = HLStoVal(m1, m2, H + 1d / 3d);
            G = HLStoVal(m1, m2, H);
            R = HLStoVal(m1, m2, H - 1d / 3d);
        }

        // Each channel is scaled by 255 and truncated to a byte, so 1.0 becomes 255; the top byte
        // of the result stays zero.
        return (byte)(B * 255d) | ((byte)(G * 255d) & 0xffu) << 8 | ((byte)(R * 255d) & 0xffu) << 16;
    }

    /// <summary>
    /// Blends each byte channel as (color1 * alpha + color2 * (Range - alpha) + Range / 2) / Range.
    /// Adding half of Range rounds to the nearest value. For example, with Range 255 and alpha 128,
    /// channels 200 and 100 give 38427 / 255 = 150. When alpha equals Range, color1 is returned.
    /// Range must not be zero, because the unsigned division would throw DivideByZeroException.
    /// </summary>
    public static uint Mix(uint color1, uint color2, uint alpha, uint Range)
    {
        uint B3, G, R, color2B, color2G, color2R, calpha, calpha255;
        R = (byte)color1;
        G = (byte)(ushort)((ushort)color1 >> 8);
        B3 = (byte)((uint)color1 >> 16);
        color2R = (byte)color2;
        color2G = (byte)(ushort)((ushort)color2 >> 8);
        color2B = (byte)((uint)color2 >> 16);
        calpha = Range / 2u;
        calpha255 = Range - alpha;
        return (byte)((R * alpha + color2R * calpha255 + calpha) / Range) | ((byte)((G * alpha + color2G * calpha255 + calpha) / Range) & 0xffu) << 8 | ((byte)((B3 * alpha + color2B * calpha255 + calpha) / Range) & 0xffu) << 16;
    }

    public unsafe static ᜂ.ᜈ* xlAlwaysCompare(ᜂ.ᜈ* xlAlwaysCallAccess)
    {
        return xlAlwaysCallAccess;
    }

    public unsafe static void size(ᜂ.ᜈ* xlAlwaysCallAccess)
    {
        return;
    }

    public static void count()
    {
        return;
    }

    /// <summary>
    /// True when bit 0 of the first 32-bit field is set.
    /// </summary>
    public unsafe static bool IsEmpty(ᜃ.ᜉ.ᜀ* ws)
    {
        int Result;
        if ((*(int*)ws & 1) != 0)
            Result = 1;
        else
            Result = 0;
        return Result != 0;
    }

    public unsafe static ᜃ.ᜉ.ᜀ* assign___2(ᜃ.ᜉ.ᜀ* left, uint* right)
    {
        *(int*)left = *(int*)right;
        return left;
    }

    /// <summary>
    /// Converts the handle stored in the first field through VariantToNumber when it is nonzero; a
    /// zero handle yields 0.
    /// </summary>
    public unsafe static uint variant(ᜃ.ᜉ* wa)
    {
        uint Result;
        if (*(int*)wa != 0)
            Result = VariantToNumber((void*)(*(int*)wa));
        else
        return 0u;
    }

    /// <summary>
    /// Returns true when the first field is zero.
    /// </summary>
    public unsafe static bool IsNonEmpty(ᜃ.ᜉ* wd)
    {
        int Result;
        if (*(int*)wd == 0)
            Result = 1;
        else
            Result = 0;
        return Result != 0;
    }

    /// <summary>
    /// Every allocation in this group passes through AllocateChecked with an element size of 8.
    /// </summary>
    public unsafe static void* AllocateItems(uint n)
    {
        return AllocateChecked(n, 8u);
    }

    public unsafe static void* Allocate(uint n)
    {
        return AllocateItems(n);
    }

    public unsafe static void FreeMemory(void* p)
    {
        ReleaseMemory(p);
    }

    public unsafe static void Free(void* p)
    {
        FreeMemory(p);
    }

    /// <summary>
    /// A null block from AllocateMemory is passed to OutOfMemory, so callers that continue never
    /// see null.
    /// </summary>
    public unsafe static void* AllocateChecked(uint n, uint s)
    {
        void* block = AllocateMemory(n, s);
        if (block == null)
            OutOfMemory();
        return block;
    }

    /// <summary>
    /// Returns IsBadPointer's answer unchanged, so true means that p and s bytes were reported as
    /// bad.
    /// </summary>
    public unsafe static bool CheckPointer(void* p, uint s)
    {
        bool Result;
        bool bad = IsBadPointer(p, s);
        Result = bad;
        return Result;
    }

    /// <summary>
    /// Compares up to n bytes and returns the difference of the first mismatching bytes, or of the
    /// last pair compared. n is decremented before each test, so the loop stops on the nth byte.
    /// For example, with n = 3, "abc" against "abd" stops at the third byte and returns 'c' - 'd' =
    /// -1. When n is 1, only the first bytes are compared, and zero returns 0 without reading
    /// either pointer.
    /// </summary>
    public unsafe static int CompareBytes(void* str1, void* str2, int n)
    {
        int Result;
        if (n == 0)
            Result = 0;
        else
        {
            while (true)
            {
                n = n - 1;
                if (n == 0 || *(byte*)str1 != *(byte*)str2)
                    break;
                str1 = (void*)((nint)str1 + 1);
                str2 = (void*)((nint)str2 + 1);
            }

            Result = *(byte*)str1 - *(byte*)str2;
        }

        return Result;
    }

    public unsafe static void* ReleaseVariantData(void* m)
    {
        void* Result;
        void* data = ReleaseData(m);
        Result = data;
        return Result;
    }

    public unsafe static void* VariantToString(void* m)
    {
        void* Result;
        void* converted = ConvertToString(m);
        Result = converted;
        return Result;
    }

    public unsafe static int FreeVariantString(void* m)
    {
        return FreeString(m);
    }

    public unsafe static uint VariantToNumber(void* m)
    {
        return ConvertToNumber(m);
    }

    /// <summary>
    /// The object holds a value handle at offset 0 and a cached converted string at offset 4.
    /// Conversion runs only once while the cache is empty, and a failed conversion goes to
    /// OutOfMemory instead of leaving zero in the cache.
    /// </summary>
    public unsafe static byte* variant_to_PChar(ᜃ.ᜉ* wa)
    {
        if (*(int*)wa != 0 && *(int*)((nint)wa + 4) == 0)
        {
            *(int*)((nint)wa + 4) = (int)VariantToString((void*)(*(int*)wa));
            if (*(int*)((nint)wa + 4) == 0)
                OutOfMemory();
        }

        return (byte*)(*(int*)((nint)wa + 4));
    }

    /// <summary>
    /// Acts only when both the cache and the handle are set, and then zeroes the cache so the next
    /// variant_to_PChar converts again.
    /// </summary>
    public unsafe static void destroy(ᜃ.ᜉ* wa)
    {
        if (*(int*)((nint)wa + 4) != 0 && *(int*)wa != 0)
        {
            FreeVariantString((void*)(*(int*)wa));
            *(int*)((nint)wa + 4) = 0;
        }
    }

    /// <summary>
    /// Teardown order: drop the cached string first, then release the value data unless bit 0 of
    /// the flag field at offset 8 is set, and finally call ReleaseVariant even when the handle was
    /// zero.
    /// </summary>
    public unsafe static void post_dec___1(ᜃ.ᜉ* wa)
    {
        if (*(int*)wa != 0)
        {
            destroy(wa);
            if (!IsEmpty((ᜃ.ᜉ.ᜀ*)((nint)wa + 8)))
                ReleaseVariantData((void*)(*(int*)wa));
        }

        ReleaseVariant(wa);
    }

    public unsafe static int length(c* xi)
    {
        int Result = 0;
        if (xi != null)
        return length2(xi);
    }

    public unsafe static int length___2(void* xi)
    {
        int Result = 0;
        if (xi != null)
        return length3(xi);
    }

    public unsafe static void* index___2(uint xk, void* result)
    {
        return result;
    }

    public unsafe static void clear(void* xi, void* xk)
    {
        return;
    }

    public unsafe static void clear___2(ᜁ.l* xi, void* xk)
    {
        return;
    }

    /// <summary>
    /// True when any bit of the top byte is set; for example, 0x01000000 gives true and 0x00FFFFFF
    /// gives false.
    /// </summary>
    public unsafe static bool IsPositiveResult(uint xj)
    {
        int Result;
        if ((xj & 0xff000000u) != 0)
            Result = 1;
        else
            Result = 0;
        return Result != 0;
    }

    public unsafe static void query(void* xi)
    {
        length___2(xi);
        return;
    }

    /// <summary>
    /// Pre-increment: it bumps the stored int and returns the new value.
    /// </summary>
    public unsafe static ᜅ.ᜪ two_level_maze_x1(ᜅ.ᜪ* N1)
    {
        *(int*)N1 = *(int*)N1 + 1;
        return (ᜅ.ᜪ)(*(int*)N1);
    }

    public unsafe static ᜅ.ᜮ* __assign__(ᜅ.ᜮ* __result, ᜅ.ᜮ* __that)
    {
        *(int*)__result = *(int*)__that;
        return __result;
    }



    /// <summary>
    /// Tests bit value 2 of the flag field.
    /// </summary>
    public unsafe static bool operator__(ᜅ.t.ᜀ* value)
    {
        int Result;
        if ((*(int*)value & 2) != 0)
            Result = 1;
        else
            Result = 0;
        return Result != 0;
    }

    public unsafe static b* __o_(ᜅ.t* this_object)
    {
        return (b*)(*(int*)this_object);
    }

    /// <summary>
    /// The style is forwarded only when the flag field at offset 12 of the object has bit value 2
    /// set; otherwise the call does nothing.
    /// </summary>
    public unsafe static void set_frx_style(ᜅ.t* this_object, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
    {
        if (!operator__((ᜅ.t.ᜀ*)((nint)this_object + 12)))
            return;
        set_frx_style2(this_object, value);
        return;
    }

    /// <summary>
    /// Tests bit 0 of the flag field.
    /// </summary>
    public unsafe static bool operator__(ᜅ.u.ᜀ* value)
    {
        int Result;
        if ((*(int*)value & 1) != 0)
            Result = 1;
        else
            Result = 0;
        return Result != 0;
    }

    /// <summary>
    /// Returns true when the field at offset 40 is nonzero.
    /// </summary>
    public unsafe static bool empty(ᜅ.u* this_object)
    {
        int Result;
        if (*(int*)((nint)this_object + 40) != 0)
            Result = 1;
        else
            Result = 0;
        return Result != 0;
    }

    /// <summary>
    /// All three must hold: empty() is true, bit 0 of the flags at offset 48 is set, and the field
    /// at offset 52 is nonzero.
    /// </summary>
    public unsafe static bool assigned(ᜅ.u* this_object)
    {
        int Result;
        if (empty(this_object) && operator__((ᜅ.u.ᜀ*)((nint)this_object + 48)) && *(int*)((nint)this_object + 52) != 0)
            Result = 1;
        else
            Result = 0;
        return Result != 0;
    }

    public unsafe static void up(ᜅ.u* this_object)
    {
        destructor(this_object);
        return;
    }

    /// <summary>
    /// Copies all 56 bytes, skipping the copy when source and target are the same object.
    /// </summary>
    public unsafe static void constructor___6(ᜅ.v* this_object, ᜅ.v* source)
    {
        if (this_object != source)
            _llmemcpy((void*)this_object, (void*)source, 56u);
        return;
    }

    /// <summary>
    /// Zero-fills all 56 bytes.
    /// </summary>
    public unsafe static void constructor(ᜅ.v* this_object)
    {
        _llmemset((void*)this_object, 0, 56u);
        return;
    }

    public unsafe static ᜅ.v* assign___17(ᜅ.v* this_object, ᜅ.v* source)
    {
        constructor___6(this_object, source);
        return this_object;
    }

    /// <summary>
    /// Bytewise equality over the whole 56-byte block, padding included.
    /// </summary>
    public unsafe static bool operator___(ᜅ.v* this_object, ᜅ.v* right)
    {
        int Result;
        if (_llmemcmp((void*)this_object, (void*)right, 56) == 0)
            Result = 1;
        else
            Result = 0;
        return Result != 0;
    }

    public unsafe static bool non_operator_(ᜅ.v* this_object, ᜅ.v* right)
    {
        int Result;
        if (!operator___(this_object, right))
            Result = 1;
        else
            Result = 0;
        return Result != 0;
    }

    /// <summary>
    /// Zero-fills this_object through constructor and returns the same pointer.
    /// </summary>
    public unsafe static ᜅ.v* clone(ᜅ.v* this_object)
    {
        constructor(this_object);
        return this_object;
    }

    public unsafe static void destructor(ᜅ.v* this_object)
    {
        return;
    }

    /// <summary>
    /// The flag word uses these bit values: 1 is tested by IsActive, 2 by IsCondEnabled, and 4, 8
    /// and 16 together form Phase.
    /// </summary>
    public unsafe static bool IsActive(ᜅ.w* this_object)
    {
        int Result;
        if ((*(int*)this_object & 1) != 0)
            Result = 1;
        else
            Result = 0;
        return Result != 0;
    }

    /// <summary>
    /// Clears bit value 2 (mask ~2) and leaves bit 0, the one IsActive tests, untouched.
    /// </summary>
    public unsafe static void inactivate(ᜅ.w* this_object)
    {
        *(int*)this_object = *(int*)this_object & -3;
        return;
    }

    public unsafe static bool IsCondEnabled(ᜅ.w* this_object)
    {
        int Result;
        if ((*(int*)this_object & 2) != 0)
            Result = 1;
        else
            Result = 0;
        return Result != 0;
    }

    public unsafe static void EnableCond(ᜅ.w* this_object)
    {
        *(int*)this_object = *(int*)this_object | 4;
        return;
    }

    public unsafe static void RemoveCond(ᜅ.w* this_object)
    {
        *(int*)this_object = *(int*)this_object & -5;
        return;
    }

    public unsafe static void EnableAction(ᜅ.w* this_object)
    {
        *(int*)this_object = *(int*)this_object | 8;
        return;
    }

    public unsafe static void RemoveAction(ᜅ.w* this_object)
    {
        *(int*)this_object = *(int*)this_object & -9;
        return;
    }

    /// <summary>
    /// Masks bit values 4, 8 and 16, so the result is one of 0, 4, 8, ..., 28.
    /// </summary>
    public unsafe static uint Phase(ᜅ.w* this_object)
    {
        return (uint)(*(int*)this_object & 28);
    }

    /// <summary>
    /// Sets bit values 2 and 4 together; Deactivate below clears the same two bits.
    /// </summary>
    public unsafe static void Activate(ᜅ.w* this_object)
    {
        *(int*)this_object = *(int*)this_object | 6;
        return;
    }

    public unsafe static void Deactivate(ᜅ.w* this_object)
    {
        *(int*)this_object = *(int*)this_object & -7;
        return;
    }

    /// <summary>
    /// True only when bit 4 is set and bits 8 and 16 are clear. For example, flags 0x06 give Phase
    /// 4, which is true, while flags 0x0C give Phase 12, which is false.
    /// </summary>
    public unsafe static bool IsEnable(ᜅ.w* this_object)
    {
        int Result;
        if (Phase(this_object) == 4u)
            Result = 1;
        else
            Result = 0;
        return Result != 0;
    }

    public unsafe static ᜅ.w* constructor___19(ᜅ.w* this_object)
    {
        *(int*)this_object = 0;
        return this_object;
    }

    public unsafe static ᜅ.w* __assign__(ᜅ.w* __result, uint* __that)
    {
        *(int*)__result = *(int*)__that;
        return __result;
    }

    public unsafe static void post_dec(ᜅ.y* arg_0, g* rect, uint uFlagsIn)
    {
        DeferWindowPos(arg_0, rect, uFlagsIn);
        return;
    }



    /// <summary>
    /// True when the flag word at offset 1848 has bit 0 set and IsDoing reports false.
    /// </summary>
    public unsafe static bool IsFcFlag_Deleteing(ᜅ.y* this_object)
    {
        int Result;
        if (IsActive((ᜅ.w*)((nint)this_object + 1848)) && !IsDoing(this_object))
            Result = 1;
        else
            Result = 0;
        return Result != 0;
    }

    /// <summary>
    /// Widens both bounds in place: the first two ints drop by 30 and the last two rise by 30. For
    /// example, (10, 10, 100, 100) becomes (-20, -20, 130, 130).
    /// </summary>
    public unsafe static void InflateRect___3(ᜅ.y* arg_0, g* rect)
    {
        *(int*)rect = *(int*)rect - 30;
        *(int*)((nint)rect + 4) = *(int*)((nint)rect + 4) - 30;
        *(int*)((nint)rect + 8) = *(int*)((nint)rect + 8) + 30;
        *(int*)((nint)rect + 12) = *(int*)((nint)rect + 12) + 30;
        return;
    }

    /// <summary>
    /// Same widening as the in-place version, but written to result and leaving rect unchanged.
    /// </summary>
    public unsafe static void InflateRect___4(ᜅ.y* arg_0, g* rect, g* result)
    {
        *(int*)result = *(int*)rect - 30;
        *(int*)((nint)result + 4) = *(int*)((nint)rect + 4) - 30;
        *(int*)((nint)result + 8) = *(int*)((nint)rect + 8) + 30;
        *(int*)((nint)result + 12) = *(int*)((nint)rect + 12) + 30;
        return;
    }

    /// <summary>
    /// Inverse of InflateRect___4: the first two ints rise by 30 and the last two drop by 30, so
    /// (10, 10, 100, 100) becomes (40, 40, 70, 70).
    /// </summary>
    public unsafe static void OnscreenRect(ᜅ.y* arg_0, g* rect, g* result)
    {
        *(int*)result = *(int*)rect + 30;
        *(int*)((nint)result + 4) = *(int*)((nint)rect + 4) + 30;
        *(int*)((nint)result + 8) = *(int*)((nint)rect + 8) - 30;
        *(int*)((nint)result + 12) = *(int*)((nint)rect + 12) - 30;
        return;
    }

    /// <summary>
    /// Needs a nonzero handle at offset 4, whose instance is passed to CreateWindowExA; without
    /// one, it returns false.
    /// </summary>
    public unsafe static bool create__(ᜅ.y* this_object, uint ExStyle, uint dwStyle, int aiX, int* Y)
    {
        bool Result;
        if (*(int*)((nint)this_object + 4) != 0)
            Result = CreateWindowExA(GetWindowInstance(*(int*)((nint)this_object + 4)), ExStyle, dwStyle, aiX, Y);
        else
        return false;
    }

    public unsafe static void show_change_notify(ᜅ.y* this_object, b* items)
    {
        ShowChangeNotify((ᜅ.t*)((nint)this_object + 12));
        return;
    }

    public unsafe static void HandleRect(ᜅ.y* this_object, g* rect)
    {
        frx_fgets(0, *(int*)((nint)this_object + 4), (ᝋ*)rect, 2u);
        return;
    }

    /// <summary>
    /// Nesting counter at offset 1852: each disable increments it and sets action bit 8, so two
    /// disables need two enables before the bit clears.
    /// </summary>
    public unsafe static void disable_parent(ᜅ.y* this_object)
    {
        *(int*)((nint)this_object + 1852) = *(int*)((nint)this_object + 1852) + 1;
        EnableAction((ᜅ.w*)((nint)this_object + 1848));
        return;
    }

    public unsafe static void enable_parent(ᜅ.y* this_object)
    {
        // The counter never goes below zero, and bit 8 is cleared only when the count reaches
        // zero, including on an unmatched enable.
        if (*(int*)((nint)this_object + 1852) != 0)
            *(int*)((nint)this_object + 1852) = *(int*)((nint)this_object + 1852) - 1;
        if (*(int*)((nint)this_object + 1852) == 0)
            RemoveAction((ᜅ.w*)((nint)this_object + 1848));
        return;
    }

    public unsafe static void GetWindowRect(c* hWnd, g* lpRect)
    {
        GetWindowRect2(hWnd, 0, 0, 2u, lpRect, 0, 0u, 0);
        return;
    }

    public unsafe static void AdjustRectStyleEx(ᜅ.y* this_object)
    {
        AdjustRectStyleEx2(this_object);
        if (*(int*)((nint)this_object + 1320) != 0)
        {
            GlobalFree(*(int*)((nint)this_object + 1320));
            *(int*)((nint)this_object + 1320) = 0;
        }

        destructor((ᜅ.u*)((nint)this_object + 1324));
        DestroyMenu___1(this_object);
        return;
    }

    /// <summary>
    /// Each call enters the lock at offset 1244 and counts the entry at offset 1268, so
    /// enable_touch can release exactly as many times.
    /// </summary>
    public unsafe static void disable_touch(ᜅ.y* this_object)
    {
        EnterLock((ᜋ*)((nint)this_object + 1244));
        *(int*)((nint)this_object + 1268) = *(int*)((nint)this_object + 1268) + 1;
        return;
    }

    public unsafe static void enable_touch(ᜅ.y* this_object)
    {
        // Leaves the lock only while the count is positive, so an unmatched enable_touch does
        // nothing.
        if (*(int*)((nint)this_object + 1268) != 0)
        {
            *(int*)((nint)this_object + 1268) = *(int*)((nint)this_object + 1268) - 1;
            LeaveLock((ᜋ*)((nint)this_object + 1244));
        }
        return;
    }

    /// <summary>
    /// Copies the int at offset 1840 (1596 + 61 * 4) into value_. It returns 1 when that int equals
    /// the one at offset 1596, 2 when they differ, and 0 without writing when value_ is reported
    /// bad.
    /// </summary>
    public unsafe static int _xlExemption(ᜅ.y* this_object, uint* value_)
    {
        int Result = 0;
        if (!IsBadPointer((void*)value_, 4u))
        {
            *(int*)value_ = *(int*)((nint)this_object + 1596 + (60 + 1) * 4);
            int state;
            if (*(int*)((nint)this_object + 1596 + (60 + 1) * 4) == *(int*)((nint)this_object + 1596))
                state = 1;
            else
                state = 2;
            Result = state;
        }

        return Result;
    }

    /// <summary>
    /// Same pattern one slot later: it reads offset 1844 and compares with offset 1600.
    /// </summary>
    public unsafe static int _xl(ᜅ.y* this_object, uint* value_)
    {
        int Result = 0;
        if (!IsBadPointer((void*)value_, 4u))
        {
            *(int*)value_ = *(int*)((nint)this_object + 1596 + (60 + 2) * 4);
            int state;
            if (*(int*)((nint)this_object + 1596 + (60 + 2) * 4) == *(int*)((nint)this_object + 1600))
                state = 1;
            else
                state = 2;
            Result = state;
        }

        return Result;
    }

    /// <summary>
    /// Caches the parent's width at offset 1312 before calling get_width2, then returns the cached
    /// value.
    /// </summary>
    public unsafe static int GetParentWidth(ᜅ.y* this_object)
    {
        c* Parent = GetParent(*(int*)((nint)this_object + 4));
        *(int*)((nint)this_object + 1312) = get_width(Parent, 12);
        get_width2(*(int*)((nint)this_object + 4), Parent);
        return *(int*)((nint)this_object + 1312);
    }

    /// <summary>
    /// Replaces the object stored at offset 12 with source. When a previous object exists,
    /// set_frx_style is applied to it first, and the method returns true only when the object
    /// actually changed.
    /// </summary>
    public unsafe static bool StrCopyFB(ᜅ.y* this_object, b* source, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool lpString2)
    {
        bool Result = false;
        b* o = __o_((ᜅ.t*)((nint)this_object + 12));
        if (o != source)
        {
            if (o != null)
                set_frx_style((ᜅ.t*)((nint)this_object + 12), lpString2);
            Result = true;
            assign((ᜅ.t*)((nint)this_object + 12), source);
        }

        return Result;
    }

    public unsafe static void DeferWindowPos(ᜅ.y* this_object, g* rect, uint uFlagsIn)
    {
        SetWindowPosition(*(int*)((nint)this_object + 4), rect, 0, uFlagsIn);
        return;
    }

    /// <summary>
    /// Runs only when Phase is exactly 4, then clears bit 4 straight away, so each EnableCond
    /// triggers at most one pass.
    /// </summary>
    public unsafe static void WindowHandle(ᜅ.y* this_object)
    {
        if (!IsEnable((ᜅ.w*)((nint)this_object + 1848)))
            return;
        RemoveCond((ᜅ.w*)((nint)this_object + 1848));
        if (!IsFcFlag_Deleteing(this_object))
            return;
        // Work is done when condition bit 2 is set or the vector at offset 1856 has elements.
        // QAppEnd is bracketed by disable_parent and enable_parent, which leaves the nesting
        // counter at its previous value.
        if (IsCondEnabled((ᜅ.w*)((nint)this_object + 1848)) || !empty((ᜁ.ᝀ*)((nint)this_object + 1856)))
        {
            disable_parent(this_object);
            QAppEnd(this_object, 1870u);
            enable_parent(this_object);
        }
    }

    /// <summary>
    /// Clears the 4 bytes at offset 1536 and then frees the handle at offset 1532, zeroing the
    /// handle so a second call does nothing.
    /// </summary>
    public unsafe static void DestroyMenu___1(ᜅ.y* this_object)
    {
        if (*(int*)((nint)this_object + 1532) != 0)
        {
            _llmemset((void*)((nint)this_object + 1536), 0, 4u);
            GlobalFree(*(int*)((nint)this_object + 1532));
            *(int*)((nint)this_object + 1532) = 0;
        }
    }

    public unsafe static bool IsDoing(ᜅ.y* this_object)
    {
        int Result;
        if (*(int*)((nint)this_object + 4) != 0 && IsChild(*(int*)((nint)this_object + 4)) != 0)
            Result = 1;
        else
            Result = 0;
        return Result != 0;
    }

    /// <summary>
    /// Bit 0x80 of form_style is set or cleared to match the result. When the deleting state holds,
    /// the result is false, and the bit is cleared.
    /// </summary>
    public unsafe static bool IfSetNewMenu(ᜅ.y* this_object, uint* form_style)
    {
        bool Result = false;
        if (!IsFcFlag_Deleteing(this_object))
        {
            if ((*(int*)form_style & 0x80) != 0)
                Result = GetMenu(*(int*)((nint)this_object + 4));
            if (!Result)
                Result = HasParent(*(int*)((nint)this_object + 4));
        }

        if (Result)
            *(int*)form_style = *(int*)form_style | 0x80;
        else
            *(int*)form_style = *(int*)form_style & -129;
        return Result;
    }

    /// <summary>
    /// Bit 0x100 marks the removal in progress and is always cleared before returning. When the
    /// menu bit 0x80 is not set, nothing is destroyed and the method returns false; a failed
    /// DestroyMenu clears 0x80.
    /// </summary>
    public unsafe static bool IfSetRemoveMenu(ᜅ.y* this_object, uint* form_style)
    {
        bool Result = false;
        *(int*)form_style = *(int*)form_style | 0x100;
        if ((*(int*)form_style & 0x80) != 0)
        {
            Result = DestroyMenu(*(int*)((nint)this_object + 4));
            if (!Result)
                *(int*)form_style = *(int*)form_style & -129;
        }

        *(int*)form_style = *(int*)form_style & -257;
        return Result;
    }

    public unsafe static aa* __getData()
    {
        return null;
    }

    public unsafe static void destructor___2(ᜁ.ᝀ* this_object)
    {
        destructor___12(this_object);
        return;
    }

    /// <summary>
    /// The vector holds its begin pointer at offset 0, end at offset 4 and a limit at offset 8.
    /// Elements are 16 bytes, hence the shifts by 4 below.
    /// </summary>
    public unsafe static ᜁ.ᝁ* begin(ᜁ.ᝀ* this_object, ᜁ.ᝁ* fresult)
    {
        iterator_constructor(fresult, (g*)(*(int*)this_object), (ᜁ.ᜡ*)this_object);
        return fresult;
    }

    public unsafe static ᜁ.ᝁ* __end(ᜁ.ᝀ* this_object, ᜁ.ᝁ* fresult)
    {
        iterator_constructor(fresult, (g*)(*(int*)((nint)this_object + 4)), (ᜁ.ᜡ*)this_object);
        return fresult;
    }

    public unsafe static bool empty(ᜁ.ᝀ* this_object)
    {
        int Result;
        if (*(int*)this_object == *(int*)((nint)this_object + 4))
            Result = 1;
        else
            Result = 0;
        return Result != 0;
    }

    public unsafe static ᜁ.ᝁ* insert(ᜁ.ᝀ* this_object, ᜁ.ᝁ* fresult, ᜁ.ᜫ __pos, g* __x)
    {
        insert2(this_object, fresult, __pos, 1u, __x);
        return fresult;
    }

    /// <summary>
    /// Erases the range [begin, end) and then sets end back to begin, so size becomes 0.
    /// </summary>
    public unsafe static void clear___3(ᜁ.ᝀ* this_object)
    {
        destructor___10((ᜁ.ᜡ*)this_object);
        erase(this_object, *(int*)this_object, *(int*)((nint)this_object + 4));
        *(int*)((nint)this_object + 4) = *(int*)this_object;
        return;
    }

    public unsafe static g* GetRect(ᜁ.ᝁ* this_object)
    {
        return operator__ptr((ᜁ.ᜫ*)this_object);
    }

    public unsafe static g* __o___2(ᜁ.ᝁ* __global_object)
    {
        return __object__(GetRect(__global_object));
    }

    public unsafe static ᜁ.ᝁ* operator_(ᜁ.ᝁ* this_object)
    {
        operator_op((ᜁ.ᜫ*)this_object);
        return this_object;
    }

    public unsafe static int operator__(ᜁ.ᝁ* left, ᜁ.ᜫ* right)
    {
        return operator_ci((ᜁ.ᜫ*)left, right);
    }

    public unsafe static bool operator_i(ᜁ.ᜫ* left, ᜁ.ᜫ* right)
    {
        int Result;
        if (!operator_ce(left, right))
            Result = 1;
        else
            Result = 0;
        return Result != 0;
    }

    /// <summary>
    /// Half-open test: true for begin &lt;= __p &lt; end, so the end pointer itself is outside.
    /// </summary>
    public unsafe static bool in_range(ᜁ.ᝀ* this_object, g* __p)
    {
        int Result;
        if ((nuint)__p < (uint)(*(int*)((nint)this_object + 4)) && (uint)(*(int*)this_object) <= (nuint)__p)
            Result = 1;
        else
            Result = 0;
        return Result != 0;
    }

    /// <summary>
    /// Grows only when capacity is below __n. When max_size minus size is smaller than __n,
    /// vector_reserve is called before reallocating to vector_new_end(size + __n).
    /// </summary>
    public unsafe static void reserve(ᜁ.ᝀ* this_object, uint __n)
    {
        if (capacity(this_object) < __n)
        {
            if (max_size(this_object) - size(this_object) < __n)
                vector_reserve(this_object);
            vector_insert_aux(this_object, vector_new_end(this_object, size(this_object) + __n));
        }

        return;
    }

    public unsafe static void destroy_range(ᜁ.ᝀ* arg_0, g* first1, g* last1)
    {
        return;
    }

    public unsafe static ᜁ.ᝂ* allocator_constructor(ᜁ.ᝂ* this_object)
    {
        return this_object;
    }

    public unsafe static ᜁ.ᝃ* constructor___4(ᜁ.ᝃ* this_object, ᜁ.ᝂ* __x)
    {
        constructor___4((ᜁ.ᝅ*)this_object);
        return this_object;
    }

    public unsafe static ᜁ.ᝄ* constructor___2(ᜁ.ᝃ* this_object, ᜁ.ᝄ* __x)
    {
        constructor___3(__x);
        return __x;
    }

    public unsafe static ᜁ.ᝁ* iterator_constructor(ᜁ.ᝁ* this_object, g* __x, ᜁ.ᜡ* __set)
    {
        constructor___5((ᜁ.ᜫ*)this_object, __x, __set);
        return this_object;
    }

    public unsafe static ᜁ.ᝁ* __assign___7(ᜁ.ᝁ* this_object, int __Index)
    {
        assign((ᜁ.ᜫ*)this_object, __Index);
        return this_object;
    }

    public unsafe static g* operator__ptr(ᜁ.ᜫ* this_object)
    {
        return (g*)(*(int*)this_object);
    }

    /// <summary>
    /// Advances the iterator by one 16-byte element.
    /// </summary>
    public unsafe static ᜁ.ᜫ* operator_op(ᜁ.ᜫ* this_object)
    {
        *(int*)this_object = *(int*)this_object + 16;
        return this_object;
    }

    /// <summary>
    /// Element distance: the byte difference shifted right by 4. For example, pointers 0x1040 and
    /// 0x1000 give 4.
    /// </summary>
    public unsafe static int operator_ci(ᜁ.ᜫ* this_object, ᜁ.ᜫ* right)
    {
        diff(this_object, right);
        return *(int*)this_object - *(int*)right >> 4;
    }

    public unsafe static bool operator_ce(ᜁ.ᜫ* this_object, ᜁ.ᜫ* right)
    {
        diff(this_object, right);
        int Result;
        if (*(int*)this_object == *(int*)right)
            Result = 1;
        else
            Result = 0;
        return Result != 0;
    }

    public unsafe static g* __object__(g* this_object)
    {
        return get_object(this_object);
    }

    /// <summary>
    /// Counts the 16-byte slots between the end pointer at offset 4 and the limit at offset 8.
    /// </summary>
    public unsafe static uint capacity(ᜁ.ᝀ* this_object)
    {
        return (uint)(*(int*)((nint)this_object + 8) - *(int*)((nint)this_object + 4) >> 4);
    }

    /// <summary>
    /// Element count is (end - begin) &gt;&gt; 4; for example, begin 0x1000 and end 0x1040 give 4.
    /// </summary>
    public unsafe static uint size(ᜁ.ᝀ* this_object)
    {
        return (uint)(*(int*)((nint)this_object + 4) - *(int*)this_object >> 4);
    }

    /// <summary>
    /// Grows the current capacity by half, for example from 8 to 12. When that growth would exceed
    /// max_size it falls back to 0, and in every case the result is raised to at least __n, so a
    /// request for 20 from 8 yields 20.
    /// </summary>
    public unsafe static uint vector_new_end(ᜁ.ᝀ* this_object, uint __n)
    {
        uint __len = vector_md_capacity(this_object);
        int grown;
        if (max_size(this_object) - __len / 2u < __len)
            grown = 0;
        else
            grown = (int)(__len + __len / 2u);
        __len = (uint)grown;
        if (__len < __n)
            __len = __n;
        return __len;
    }

    public unsafe static ᜁ.ᝄ* constructor___3(ᜁ.ᝄ* this_object)
    {
        allocator_constructor((ᜁ.ᝂ*)this_object);
        return this_object;
    }
}
