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

    internal unsafe static void ly(af* self)
    {
        int first = *(int*)self;
        deallocate((void*)first, (uint)(*(int*)((nint)self + 8) - first), 1u);
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
    }

    internal unsafe static void ql(aw* self)
    {
        ly((af*)self);
    }

    internal unsafe static void mc(ae* self, int nLength)
    {
        int physicalLength = *(int*)((nint)self + 4);
        if (nLength > physicalLength)
        {
            setPhysicalLength(self, Math.Max(nLength, physicalLength + *(int*)((nint)self + 12)));
        }
        *(int*)((nint)self + 8) = nLength;
    }

    internal unsafe static int me(void* dst, uint dstSize, void* src, uint count)
    {
        Buffer.MemoryCopy(src, dst, dstSize, count);
        return 0;
    }
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct ae
{
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct ad
{
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct af
{
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct av
{
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct aw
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
