/*
 * Native acdb entry points and raw-memory helpers that Module1 uses on ObjectARX and
 * standard-library objects, plus opaque structs that only reserve their native sizes. setDimObjId
 * and post use thiscall, so their first argument is the object the call acts on. The helpers read
 * fields at fixed 4-byte offsets, as in 32-bit layouts.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void setDimObjId(AcDbDimAssoc* dimAssoc, AcDbObjectId* dimId);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus post(AcDbDimAssoc* dimAssoc);

    /// <summary>
    /// Frees the buffer, sized as the bytes from the begin pointer at offset 0 to the allocation
    /// end at offset 8, then zeroes all three pointers so the storage reads as empty; begin 0x1000
    /// and end 0x1010 free 16 bytes.
    /// </summary>
    internal unsafe static void freeVectorStorage(VectorStorage* self)
    {
        int first = *(int*)self;
        deallocate((void*)first, (uint)(*(int*)((nint)self + 8) - first), 1u);
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
    }

    internal unsafe static void freeTupleVectorStorage(TupleVectorStorage* self)
    {
        freeVectorStorage((VectorStorage*)self);
    }

    /// <summary>
    /// Offsets 4, 8 and 12 hold physical, logical and grow length, in the order of the stub's
    /// AcDbFullSubentPath fields. Growing past capacity reallocates to at least capacity plus grow
    /// length: capacity 4, grow 8 and new length 5 give 12; shrinking only stores the length.
    /// </summary>
    internal unsafe static void setLogicalLength(AcDbObjectIdArray* self, int nLength)
    {
        int physicalLength = *(int*)((nint)self + 4);
        if (nLength > physicalLength)
        {
            setPhysicalLength(self, Math.Max(nLength, physicalLength + *(int*)((nint)self + 12)));
        }
        *(int*)((nint)self + 8) = nLength;
    }

    internal unsafe static int memcpy_s(void* dst, uint dstSize, void* src, uint count)
    {
        // Returns 0 in every case; when count exceeds dstSize, Buffer.MemoryCopy throws
        // ArgumentOutOfRangeException rather than yielding an error code.
        Buffer.MemoryCopy(src, dst, dstSize, count);
        return 0;
    }
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct AcDbObjectIdArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct Vector
{
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct VectorStorage
{
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct TupleVector
{
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct TupleVectorStorage
{
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct SPDSExtProxyEnt
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct CustomDxfFiler
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct CTelrarexProxyDBXApp
{
}

namespace Telrarex.Common
{
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    [NativeCppClass]
    internal struct DwgListFiler
    {
    }
}
