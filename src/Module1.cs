/*
 * Supplies the static state, native entry points and low-level helpers that a mixed managed and
 * native module uses to host custom objects in the acdb drawing database. Native structures are
 * handled through raw pointers at fixed byte offsets. Managed objects they own, such as error
 * messages, field lists and filer or list data, are reached through GCHandle values stored in
 * 4-byte slots: an alloc routine creates the handle with a null target, a set routine fills it,
 * and a free routine releases it and zeroes the slot. DwgListFiler helpers record each written
 * field as a method and value pair and replay the list on read, requiring the same method order.
 * Startup and shutdown helpers count initialized domains, keep the message reported if loading
 * fails, and grow an encoded exit-callback list while holding a monitor on a shared lock object.
 * DEBUG is defined so that the Debug.Assert in the list filer's write path is compiled in.
 */
#define DEBUG

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using Autodesk.AutoCAD.Geometry;

internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each of these statics at a single address for the life of the
    /// module, so native code that holds a pointer to the field keeps reaching the same storage.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Initializer initializer;

    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress Progress_UnmanagedAssemblyStartup;

    /// <summary>
    /// DomainUnload swaps this from 0 to 1 with Interlocked.Exchange, so only the first caller runs
    /// the teardown. endGlobalStartup writes 0 here, which lets that teardown run again.
    /// </summary>
    [FixedAddressValueType]
    internal static int s_updateready;

    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress Progress_GlobalStartup;

    /// <summary>
    /// DomainUnload does nothing while this is 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int s_globalstartupready;

    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress Progress_NativeDynamicInitializers;

    [FixedAddressValueType]
    internal static bool NativeDynamicInitializersComplete;

    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress Progress_ManagedDynamicInitializers;

    /// <summary>
    /// Points one past the last registered callback of the app-domain exit list. Like
    /// __onexitbegin_app_domain, it is stored in EncodePointer form and must be decoded before use.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Raw GCHandle value of the shared lock object. _get_s_fls_data treats null as "no object" and
    /// otherwise rebuilds the handle from this value.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* s_fls_key;

    /// <summary>
    /// Nesting count of critical-section entries. _ensure_fls_exists raises it and
    /// _decrement_scEnclave frees the lock object when it falls back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int s_scEnclave;

    /// <summary>
    /// Capacity of the app-domain exit list, counted in entries rather than bytes.
    /// _initatexit_app_domain sets it to 32 and _atexit_helper raises it when the list fills.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Windows pointer-encoding pair. A pointer passed through EncodePointer must go back through
    /// DecodePointer before it is dereferenced, and the exit-list begin and end pointers are kept
    /// only in encoded form.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer", CallingConvention = CallingConvention.Winapi)]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    public unsafe static extern void* DecodePointer(void* _Ptr);

    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer", CallingConvention = CallingConvention.Winapi)]
    public unsafe static extern void* EncodePointer(void* _Ptr);

    /// <summary>
    /// In the ThisCall imports, the first pointer argument plays the role of the native C++ this
    /// object. The Cdecl imports are free functions.
    /// </summary>
    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcRxObject* AcRxObjectDestructor(AcRxObject* obj);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcRxObject* rxIsKindOf(AcRxClass* first, AcRxClass* second, AcRxObject* obj);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcRxClass* AcRxObjectDesc();

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcRxObject* isA(AcRxClass* first, AcRxClass* second);

    [DllImport("acdb", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void* @new(uint size);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcRxClass* classDescriptor();

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcRxDictionary* acrxSysRegistry();

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void acrxBuildClassHierarchy();

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcRxClass* desc(AcRxClass* rxClass);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void deleteAcRxClass(AcRxClass* rxClass);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void deleteArray(void* p, uint size);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void delete(void* p, uint size);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool equal(AcRxClass* first, AcRxClass* second);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int _wcsicmp(char* first, char* second);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void AcDbDxfFilerDestructor(AcDbDxfFiler* filer);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcDbDxfFiler* AcDbDxfFilerConstructor(AcDbDxfFiler* filer);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus objectStatus(AcDbObject* obj);

    /// <summary>
    /// Writes the owner's id into the caller-supplied result and returns that same pointer, so the
    /// caller owns the storage.
    /// </summary>
    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcDbObjectId* ownerId(AcDbObject* obj, AcDbObjectId* result);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcDbDimAssoc* AcDbDimAssocConstructor(AcDbDimAssoc* dimAssoc);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void acHeapFree(void* heap, void* lpMem);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void* acHeapAlloc(void* heap, uint cbMem);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void AcDbFullSubentPathDestructor(AcDbFullSubentPath* path);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcDbFullSubentPath* AcDbFullSubentPathConstructor(AcDbFullSubentPath* path, AcDbObjectIdArray* objectIds, AcDbSubentId subentId);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcDbPointRef.OsnapType osnapType(AcDbOsnapPointRef* pointRef);

    /// <summary>
    /// The two getSubentPath imports fill the caller's AcDbFullSubentPath and report the outcome as
    /// an ErrorStatus.
    /// </summary>
    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus getSubentPath0(AcDbOsnapPointRef* pointRef, AcDbFullSubentPath* path);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus getSubentPath1(AcDbOsnapPointRef* pointRef, AcDbFullSubentPath* path);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int* _errno();

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _invalid_parameter_noinfo();

    [DllImport("acdb", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void delete(void* p);

    /// <summary>
    /// Returns the point reference held in the given slot of the dimension association.
    /// </summary>
    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcDbPointRef* getAt(AcDbDimAssoc* dimAssoc, int nIndex);

    /// <summary>
    /// C++ runtime dynamic cast. SrcType and TargetType are type-descriptor pointers, and
    /// isReference chooses between throwing and returning null on failure.
    /// </summary>
    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void* __RTDynamicCast(void* inptr, int VfDelta, void* SrcType, void* TargetType, int isReference);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus setDimensionEntity(AcDbDimAssoc* dimAssoc, int nIndex);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus setDimensionEntity(AcDbDimAssoc* dimAssoc, [MarshalAs(UnmanagedType.U1)] bool bPrimary, [MarshalAs(UnmanagedType.U1)] bool bParameter);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus setParameterDefinition(AcDbDimAssoc* dimAssoc, AcDbObjectId idText, AcDbObjectId* dimensionParam, [MarshalAs(UnmanagedType.U1)] bool bSubstitute);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus deleteParameter(AcDbDimAssoc* dimAssoc, AcDbObjectId* idText);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus setAt(AcDbDimAssoc* dimAssoc, int nIndex, AcDbPointRef* newPointRef);

    /// <summary>
    /// Constructs an osnap point reference in caller-provided memory at pointRef from the snap
    /// type, both subentity paths and the selection point.
    /// </summary>
    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcDbOsnapPointRef* AcDbOsnapPointRefConstructor(AcDbOsnapPointRef* pointRef, AcDbPointRef.OsnapType snapTypeVal, AcDbFullSubentPath* path0, AcDbFullSubentPath* path1, AcGePoint3d* selectPoint, AcDbPointRef* pPointRef);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcString* AcStringConstructor(AcString* str, char* pString);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void* malloc(uint _Size);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcDbDwgFiler* AcDbDwgFilerConstructor(AcDbDwgFiler* filer);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void AcDbDwgFilerDestructor(AcDbDwgFiler* filer);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void assertWriteEnabled(AcDbObject* obj, [MarshalAs(UnmanagedType.U1)] bool autoUndo, [MarshalAs(UnmanagedType.U1)] bool recordModified);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcDbDwgFiler* dwgOutFields(AcDbObject* obj);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool dwgInFields(AcDbObject* obj);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcGeScale3d* AcGeScale3dConstructor(AcGeScale3d* scale, double x, double y, double z);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void ThrowBadAlloc();

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void ThrowStdError(sbyte* message);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void _CxxThrowException(void* _Arg, _s__ThrowInfo* _ThrowInfo);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void __CxxUnregisterExceptionObject(void* _Settle_info, int _Pass_thru);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int __CxxQueryExceptionSize();

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int __CxxDetectRethrow(void* _Settle_info);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int __CxxRegisterExceptionObject(void* _Exception_object, void* _Settle_info);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int __CxxExceptionFilter(void* _Ptr, void* _Info, int _Is_mscpp_exception, void* _function_flags_mask);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    /// <summary>
    /// On success, writes the opened entity pointer through pEntity. The openErased flag lets an
    /// erased object be opened as well.
    /// </summary>
    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus acdbOpenObject(AcDbEntity** pEntity, AcDbObjectId entityId, AcDb.OpenMode openMode, [MarshalAs(UnmanagedType.U1)] bool openErased);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void viewportDraw(AcGiDrawable* drawable, AcGiViewportDraw* viewportDraw);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool draw(AcDbObject* obj, AcGiWorldDraw* worldDraw);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool worldDraw(AcGiDrawable* drawable, AcGiWorldDraw* worldDraw);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern uint subSetAttributes(AcDbObject* obj, AcGiDrawableTraits* traits);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern uint setAttributes(AcGiDrawable* drawable, AcGiDrawableTraits* traits);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus dwgInFields(AcDbEntity* entity, AcDbDwgFiler* filer);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus dwgOutFields(AcDbEntity* entity, AcDbDwgFiler* filer);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void assertReadEnabled(AcDbObject* obj);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void erased(AcDbObject* obj);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcDbEntity* clone(AcDbEntity* entity);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcRxClass* acrxFindAcRxClass(char* className);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void __std_exception_copy(__std_exception_data* from, __std_exception_data* to);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void __std_exception_destroy(__std_exception_data* data);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void* _getFiberPtrId();

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _cexit();

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void Sleep(uint dwMilliseconds);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void abort();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void __security_init_cookie();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool _Init_thread_wait(uint timeout);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void _Init_thread_notify();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void _Init_thread_unlock();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void _Init_thread_lock();

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* exception_pointers);

    [DllImport("acdb", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void terminate();

    /// <summary>
    /// Has no body, so tearing down the proxy application frees nothing here.
    /// </summary>
    internal unsafe static void ProxyDbxAppDestructor(CTelrarexProxyDBXApp* self)
    {
    }

    /// <summary>
    /// The first 4 bytes of a FilerHandle hold a GCHandle as an int. Freeing the handle and then
    /// zeroing the slot marks it as empty.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void freeFilerHandle(FilerHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Free();
        *(int*)self = 0;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void freeListHandle(ListHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Reports the object factory as disabled in every case.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool isFactoryEnabled(AcMgObjectFactoryBase* self)
    {
        return false;
    }

    internal unsafe static void releaseRxObject(AcRxObject* self)
    {
    }

    /// <summary>
    /// Each rx handler from here to rxOnMessage ignores self and pkt and returns kRetOK, so every
    /// application lifecycle message is accepted without doing any work.
    /// </summary>
    internal unsafe static AcRx.AppRetCode rxInit(AcRxDbxApp* self, void* pkt)
    {
        return AcRx.AppRetCode.kRetOK;
    }

    internal unsafe static AcRx.AppRetCode rxUnload(AcRxDbxApp* self, void* pkt)
    {
        return AcRx.AppRetCode.kRetOK;
    }

    internal unsafe static AcRx.AppRetCode rxLoadsAfter(AcRxDbxApp* self, void* pkt)
    {
        return AcRx.AppRetCode.kRetOK;
    }

    internal unsafe static AcRx.AppRetCode rxLoadsBefore(AcRxDbxApp* self, void* pkt)
    {
        return AcRx.AppRetCode.kRetOK;
    }

    internal unsafe static AcRx.AppRetCode rxLoadReason(AcRxDbxApp* self, void* pkt)
    {
        return AcRx.AppRetCode.kRetOK;
    }

    internal unsafe static AcRx.AppRetCode rxVetoUnload(AcRxDbxApp* self, void* pkt)
    {
        return AcRx.AppRetCode.kRetOK;
    }

    internal unsafe static AcRx.AppRetCode rxInitAppDependencies(AcRxDbxApp* self, void* pkt)
    {
        return AcRx.AppRetCode.kRetOK;
    }

    internal unsafe static AcRx.AppRetCode rxInitInternalApps(AcRxDbxApp* self, void* pkt)
    {
        return AcRx.AppRetCode.kRetOK;
    }

    internal unsafe static AcRx.AppRetCode rxInitAppData(AcRxDbxApp* self, void* pkt)
    {
        return AcRx.AppRetCode.kRetOK;
    }

    internal unsafe static AcRx.AppRetCode rxExclusiveLoad(AcRxDbxApp* self, void* pkt)
    {
        return AcRx.AppRetCode.kRetOK;
    }

    internal unsafe static AcRx.AppRetCode rxUnloadUndos(AcRxDbxApp* self, void* pkt)
    {
        return AcRx.AppRetCode.kRetOK;
    }

    internal unsafe static AcRx.AppRetCode rxAppState(AcRxDbxApp* self, void* pkt)
    {
        return AcRx.AppRetCode.kRetOK;
    }

    internal unsafe static AcRx.AppRetCode rxHasEternalStatus(AcRxDbxApp* self, void* pkt)
    {
        return AcRx.AppRetCode.kRetOK;
    }

    internal unsafe static AcRx.AppRetCode rxOnMessage(AcRxDbxApp* self, void* pkt)
    {
        return AcRx.AppRetCode.kRetOK;
    }

    /// <summary>
    /// CustomDxfFiler members act as a sink. Every write discards its value and reports eOk, the
    /// status is always eOk, setFilerStatus ignores the call, and subGroupCode is always 0.
    /// </summary>
    internal unsafe static int subGroupCode(CustomDxfFiler* self)
    {
        return 0;
    }

    internal unsafe static Acad.ErrorStatus filerStatus(CustomDxfFiler* self)
    {
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static void setFilerStatus(CustomDxfFiler* self)
    {
    }

    /// <summary>
    /// Reports kFileFiler as the filer kind.
    /// </summary>
    internal unsafe static AcDb.FilerType filerType(CustomDxfFiler* self)
    {
        return AcDb.FilerType.kFileFiler;
    }

    /// <summary>
    /// No database is associated with this filer, so callers receive null.
    /// </summary>
    internal unsafe static AcDbDatabase* database(CustomDxfFiler* self)
    {
        return null;
    }

    internal unsafe static Acad.ErrorStatus writeObjectId(CustomDxfFiler* self, short groupCode, AcDbObjectId* value)
    {
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static Acad.ErrorStatus writeInt8(CustomDxfFiler* self, short groupCode, sbyte value)
    {
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static Acad.ErrorStatus writeBinaryChunk(CustomDxfFiler* self, short groupCode, ads_binary* value)
    {
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static Acad.ErrorStatus writeHandle(CustomDxfFiler* self, short groupCode, AcDbHandle* value)
    {
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static Acad.ErrorStatus writeInt64(CustomDxfFiler* self, short groupCode, long value)
    {
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static Acad.ErrorStatus writeInt32(CustomDxfFiler* self, short groupCode, int value)
    {
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static Acad.ErrorStatus writeInt16(CustomDxfFiler* self, short groupCode, short value)
    {
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static Acad.ErrorStatus writeUInt64(CustomDxfFiler* self, short groupCode, ulong value)
    {
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static Acad.ErrorStatus writeUInt16(CustomDxfFiler* self, short groupCode, ushort value)
    {
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static Acad.ErrorStatus writeUInt8(CustomDxfFiler* self, short groupCode, byte value)
    {
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static Acad.ErrorStatus writeBoolean(CustomDxfFiler* self, short groupCode, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static Acad.ErrorStatus writeInt32Value(CustomDxfFiler* self, short groupCode, int value)
    {
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static Acad.ErrorStatus writeBool(CustomDxfFiler* self, short groupCode, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static Acad.ErrorStatus writePoint2d(CustomDxfFiler* self, short groupCode, AcGePoint2d* value, int precision)
    {
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static Acad.ErrorStatus writePoint3d(CustomDxfFiler* self, short code, AcGePoint3d* point, int precision)
    {
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static Acad.ErrorStatus writeVector2d(CustomDxfFiler* self, short groupCode, AcGeVector2d* value, int precision)
    {
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static Acad.ErrorStatus writeVector3d(CustomDxfFiler* self, short groupCode, AcGeVector3d* value, int precision)
    {
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static Acad.ErrorStatus writeScale3d(CustomDxfFiler* self, short groupCode, AcGeScale3d* value, int precision)
    {
        return Acad.ErrorStatus.eOk;
    }

    /// <summary>
    /// Returns true for every call.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool noActions(CustomDxfFiler* self)
    {
        return true;
    }

    /// <summary>
    /// Only the base AcDbDxfFiler destructor runs on the same pointer.
    /// </summary>
    internal unsafe static void CustomDxfFilerDestructor(CustomDxfFiler* self)
    {
        AcDbDxfFilerDestructor((AcDbDxfFiler*)self);
    }

    /// <summary>
    /// A non-zero first word means storage was allocated, so only then is it released.
    /// </summary>
    internal unsafe static void releaseVector(Vector* self)
    {
        if (*(int*)self != 0)
        {
            freeVectorStorage((VectorStorage*)self);
        }
    }

    /// <summary>
    /// AcDbObjectIdArray layout used here: offset 0 is the data pointer, offset 4 is the physical
    /// length, and offset 8 is the logical length, with 4-byte ids. This method opens a gap at
    /// nIndex but does not write the new id there. For example, [a,b,c] with insertAt(1) becomes
    /// [a,b,b,c], and the caller overwrites slot 1.
    /// </summary>
    internal unsafe static void insertAt(AcDbObjectIdArray* self, int nIndex)
    {
        // The logical length is grown first, so the buffer can take one more element before any
        // element is moved.
        setLogicalLength(self, *(int*)((nint)self + 8) + 1);
        int length = *(int*)((nint)self + 8);
        // When nIndex is the new last slot, nothing needs to move.
        if (nIndex < length - 1)
        {
            int data = *(int*)self;
            // current starts at the last slot (length*4 - 4 bytes from data) and target is slot
            // nIndex. Each pass copies the slot below into current and steps down until current
            // reaches target.
            AcDbObjectId* current = (AcDbObjectId*)(length * 4 + data - 4);
            AcDbObjectId* target = (AcDbObjectId*)(nIndex * 4 + data);
            AcDbObjectId* previous;
            do
            {
                previous = (AcDbObjectId*)((nint)current - 4);
                *(int*)current = *(int*)previous;
                current = previous;
            }
            while ((nint)current != (nint)target);
        }
    }

    /// <summary>
    /// Null pointers are skipped. Other pointers go to acHeapFree with a null heap argument.
    /// </summary>
    internal unsafe static void freeMemory(void* pMemory)
    {
        if (pMemory != null)
        {
            acHeapFree(null, pMemory);
        }
    }

    /// <summary>
    /// Resizes self to other's logical length and then copies the ids byte for byte. For example,
    /// copying 3 ids moves 12 bytes, and nothing is copied when other is empty.
    /// </summary>
    internal unsafe static void copy(AcDbObjectIdArray* self, AcDbObjectIdArray* otherArray)
    {
        setLogicalLength(self, *(int*)((nint)otherArray + 8));
        uint count = (uint)(*(int*)((nint)self + 8));
        if (count > 0u)
        {
            // The destination bound is self's physical length times 4. The byte count is the
            // element count shifted left by 2.
            memcpy_s((void*)*(int*)self, (uint)(*(int*)((nint)self + 4) << 2), (void*)*(int*)otherArray, count << 2);
        }
    }

    /// <summary>
    /// Has no body. setPhysicalLength calls it only when zeroing an element did not complete.
    /// </summary>
    internal unsafe static void delete(void* pointer, void* place)
    {
    }

    /// <summary>
    /// Replaces the buffer with one of exactly nLength ids, keeps at most nLength existing ids, and
    /// frees the old buffer. A negative length, or one equal to the current physical length, leaves
    /// the array untouched. For example, physical 8 and logical 5 with nLength 3 gives physical 3,
    /// logical 3, and 12 bytes copied.
    /// </summary>
    internal unsafe static AcDbObjectIdArray* setPhysicalLength(AcDbObjectIdArray* self, int nLength)
    {
        if (nLength != *(int*)((nint)self + 4) && nLength >= 0)
        {
            AcDbObjectId* oldData = (AcDbObjectId*)*(int*)self;
            *(int*)((nint)self + 4) = nLength;
            *(int*)self = 0;
            // Shrinking below the logical length truncates it, so the later copy never reads past
            // what the new buffer holds.
            if (nLength < *(int*)((nint)self + 8))
            {
                *(int*)((nint)self + 8) = nLength;
            }
            // With nLength 0, the data pointer stays 0 and only the old buffer is freed.
            // releaseArray relies on this.
            if (nLength != 0)
            {
                void* newData = @new((uint)(nLength << 2));
                *(int*)self = (int)newData;
                // If the allocation fails, both lengths become 0, leaving an empty array rather
                // than one whose lengths point at nothing.
                if (newData == null)
                {
                    *(int*)((nint)self + 4) = 0;
                    *(int*)((nint)self + 8) = 0;
                }
                else
                {
                    AcDbObjectId* element = (AcDbObjectId*)newData;
                    int index = 0;
                    if (0 < *(int*)((nint)self + 4))
                    {
                        do
                        {
                            AcDbObjectId* place = element;
                            bool constructed = false;
                            try
                            {
                                // Every slot starts as a zero id before the old ids are copied
                                // over the leading ones.
                                if (element != null)
                                {
                                    *(int*)element = 0;
                                }
                                constructed = true;
                            }
                            finally
                            {
                                if (!constructed)
                                {
                                    delete((void*)place, (void*)element);
                                }
                            }
                            index++;
                            element = (AcDbObjectId*)((nint)element + 4);
                        }
                        while (index < *(int*)((nint)self + 4));
                    }
                    // Only logical-length ids are copied from the old buffer. The destination
                    // bound is the new physical size in bytes.
                    uint logicalLength = (uint)(*(int*)((nint)self + 8));
                    uint physicalLength = (uint)(*(int*)((nint)self + 4));
                    AcDbObjectId* data = (AcDbObjectId*)*(int*)self;
                    if (logicalLength > 0u)
                    {
                        memcpy_s((void*)data, physicalLength << 2, (void*)oldData, logicalLength << 2);
                    }
                }
            }
            // The old buffer is released here in every path that changed the length, including the
            // path where the new allocation returned null.
            delete((void*)oldData);
            return self;
        }
        return self;
    }

    /// <summary>
    /// Setting the physical length to 0 frees the buffer and zeroes both lengths.
    /// </summary>
    internal unsafe static void releaseArray(AcDbObjectIdArray* self)
    {
        setPhysicalLength(self, 0);
    }

    /// <summary>
    /// Writes X, Y and Z as three consecutive doubles at byte offsets 0, 8 and 16, the layout of a
    /// native 3D point. The same layout is used for the vector overload below.
    /// </summary>
    internal unsafe static AcGePoint3d* assign(AcGePoint3d* self, Point3d value)
    {
        *(double*)self = value.X;
        *(double*)((nint)self + 8) = value.Y;
        *(double*)((nint)self + 16) = value.Z;
        return self;
    }

    internal unsafe static AcGeVector3d* assign(AcGeVector3d* self, Vector3d value)
    {
        *(double*)self = value.X;
        *(double*)((nint)self + 8) = value.Y;
        *(double*)((nint)self + 16) = value.Z;
        return self;
    }

    /// <summary>
    /// DwgListFiler layout used by these helpers: offset 8 holds the status, offset 12 the GCHandle
    /// slot of the field list, and offset 16 the current position.
    /// </summary>
    internal unsafe static Acad.ErrorStatus filerStatus(Telrarex.Common.DwgListFiler* self)
    {
        return (Acad.ErrorStatus)(*(int*)((nint)self + 8));
    }

    /// <summary>
    /// Reports kCopyFiler as the filer kind.
    /// </summary>
    internal unsafe static AcDb.FilerType filerType(Telrarex.Common.DwgListFiler* self)
    {
        return AcDb.FilerType.kCopyFiler;
    }

    internal unsafe static void setFilerStatus(Telrarex.Common.DwgListFiler* self, Acad.ErrorStatus value)
    {
        *(int*)((nint)self + 8) = (int)value;
    }

    /// <summary>
    /// Resets the stored status to 0 without changing the position.
    /// </summary>
    internal unsafe static void resetFilerStatus(Telrarex.Common.DwgListFiler* self)
    {
        *(int*)((nint)self + 8) = 0;
    }

    /// <summary>
    /// nMethod is ignored and the offset is taken as an absolute index into the field list,
    /// truncated to int. Nothing is checked until the next read or write uses the position.
    /// </summary>
    internal unsafe static Acad.ErrorStatus seek(Telrarex.Common.DwgListFiler* self, long nOffset, int nMethod)
    {
        *(int*)((nint)self + 16) = (int)nOffset;
        return Acad.ErrorStatus.eOk;
    }

    internal unsafe static long tell(Telrarex.Common.DwgListFiler* self)
    {
        return *(int*)((nint)self + 16);
    }

    /// <summary>
    /// Stores a method and value pair at the current position and then advances the position by
    /// one. After a seek back, existing entries are overwritten in place. At the end of the list,
    /// the pair is appended.
    /// </summary>
    internal unsafe static void write(Telrarex.Common.DwgListFiler* self, string method, object value)
    {
        Telrarex.Common.DwgField dwgField = new Telrarex.Common.DwgField();
        dwgField.method = method;
        dwgField.value = value;
        DwgFieldListHandle* holder = (DwgFieldListHandle*)((nint)self + 12);
        if (*(int*)((nint)self + 16) < storage(holder).Count)
        {
            storageItems(holder)[*(int*)((nint)self + 16)] = dwgField;
        }
        else
        {
            // Writes may only append at the exact end. In debug builds, a position past Count
            // fails this assertion before Add is called.
            Debug.Assert(*(int*)((nint)self + 16) == storage(holder).Count);
            storage(holder).Add(dwgField);
        }
        *(int*)((nint)self + 16) = *(int*)((nint)self + 16) + 1;
    }

    /// <summary>
    /// Replays the entry at the current position. The method name must match the one used when it
    /// was written, so reads must follow the same order and kinds as the writes. The position only
    /// advances after both checks pass.
    /// </summary>
    internal unsafe static Telrarex.Common.DwgField read(Telrarex.Common.DwgListFiler* self, string method)
    {
        DwgFieldListHandle* holder = (DwgFieldListHandle*)((nint)self + 12);
        if (*(int*)((nint)self + 16) >= storage(holder).Count)
        {
            // Reading past the last recorded entry throws instead of returning a default value.
            throw new Exception("No data to read");
        }
        Telrarex.Common.DwgField dwgField = storageItems(holder)[*(int*)((nint)self + 16)];
        if (dwgField.method != method)
        {
            // A different method name at this position means the read sequence has diverged from
            // the write sequence.
            throw new Exception("Read data is incompatible with written");
        }
        *(int*)((nint)self + 16) = *(int*)((nint)self + 16) + 1;
        return dwgField;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the int slot and casts its target to the field list. storageItems
    /// below does exactly the same.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static List<Telrarex.Common.DwgField> storage(DwgFieldListHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        return (List<Telrarex.Common.DwgField>)handle.Target;
    }

    [SecuritySafeCritical]
    internal unsafe static List<Telrarex.Common.DwgField> storageItems(DwgFieldListHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        return (List<Telrarex.Common.DwgField>)handle.Target;
    }

    /// <summary>
    /// Replaces the target of the existing handle. The slot keeps the same handle value.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static DwgFieldListHandle* setStorage(DwgFieldListHandle* self, List<Telrarex.Common.DwgField> value)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Target = value;
        return self;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void freeStorage(DwgFieldListHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Allocates a handle whose target is null, so storage returns null until setStorage installs a
    /// list.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static DwgFieldListHandle* allocStorage(DwgFieldListHandle* self)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }

    internal unsafe static void registerExceptionDestructor()
    {
        _atexit_m((delegate*<void>)(&exceptionDestructor));
    }

    /// <summary>
    /// Exchanges the three pointer words (first, last and end of capacity) of two vectors without
    /// touching their elements. Swapping a vector with itself is skipped.
    /// </summary>
    internal unsafe static void swap(std.vector* self, std.vector* _Right)
    {
        if ((nint)self != (nint)_Right)
        {
            int first = *(int*)self;
            *(int*)self = *(int*)_Right;
            *(int*)_Right = first;
            int last = *(int*)((nint)self + 4);
            *(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
            *(int*)((nint)_Right + 4) = last;
            int end = *(int*)((nint)self + 8);
            *(int*)((nint)self + 8) = *(int*)((nint)_Right + 8);
            *(int*)((nint)_Right + 8) = end;
        }
    }

    internal unsafe static void destroyVector(std.vector* self)
    {
        tidy(self);
    }

    internal unsafe static std.allocator* getAllocator(std._Compressed_pair* self)
    {
        return (std.allocator*)self;
    }

    /// <summary>
    /// Frees the buffer and zeroes all three words, so a second call finds first equal to 0 and
    /// does nothing.
    /// </summary>
    internal unsafe static void tidy(std.vector* self)
    {
        uint first = (uint)(*(int*)self);
        if (first != 0u)
        {
            // The element count is the capacity span divided by 4. For example, first 0x1000 and
            // end 0x1020 give 32 bytes, which is 8 ids, passed with element size 4.
            deallocate((void*)first, (uint)((int)((uint)(*(int*)((nint)self + 8)) - first) >> 2), 4u);
            *(int*)self = 0;
            *(int*)((nint)self + 4) = 0;
            *(int*)((nint)self + 8) = 0;
        }
    }

    /// <summary>
    /// Forwards to the raw deallocate with a fixed element size of 4, matching the size of
    /// AcDbObjectId.
    /// </summary>
    internal unsafe static void deallocate(std.allocator* self, AcDbObjectId* _Ptr, uint _Count)
    {
        deallocate((void*)_Ptr, _Count, 4u);
    }

    internal unsafe static void clearProxy(std._Compressed_pair* self)
    {
    }

    internal unsafe static void destroyRange(std.vector* self, AcDbObjectId* _First, AcDbObjectId* _Last)
    {
    }

    internal unsafe static void destroyRange(AcDbObjectId* _First, AcDbObjectId* _Last, std.allocator* _Al)
    {
    }

    internal unsafe static AcDbObjectId* unfancy(AcDbObjectId* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static void destroy(std.allocator* self, AcDbObjectId* _Ptr)
    {
    }

    /// <summary>
    /// Returns null for a zero count. It raises a bad-alloc error when count times size would
    /// overflow 32 bits. When aligned allocation is requested and the size reaches 4096 bytes, it
    /// returns a 32-byte-aligned block.
    /// </summary>
    internal unsafe static void* allocate(uint _Count, uint _Sz, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
    {
        if (_Count == 0u)
        {
            return null;
        }
        // Dividing first avoids computing the overflowing product. For example, with size 8, any
        // count above 536870911 fails.
        if (uint.MaxValue / _Sz < _Count)
        {
            ThrowBadAlloc();
        }
        void* result;
        uint size = _Count * _Sz;
        if (_Try_aligned_allocation && 4096u <= size)
        {
            // The 35 extra bytes cover up to 31 bytes of alignment shift plus 4 bytes for the raw
            // pointer stored just below the result. The next check catches wraparound of this sum.
            uint paddedSize = size + 35u;
            if (paddedSize <= size)
            {
                ThrowBadAlloc();
            }
            uint raw = (uint)@new(paddedSize);
            if (raw == 0u)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // Rounds raw+35 down to a multiple of 32. For example, raw 0x1000 gives 0x1020 with an
            // offset of 32, and raw 0x100C also gives 0x1020 with an offset of 20. The offset
            // always stays between 4 and 35.
            result = (void*)((raw + 35u) & 0xFFFFFFE0u);
            *(int*)((nint)result - 4) = (int)raw;
        }
        else
        {
            result = @new(size);
            if (result == null)
            {
                _invalid_parameter_noinfo_noreturn();
            }
        }
        return result;
    }

    /// <summary>
    /// Reverses allocate. For 4096 bytes or more, it recovers the raw block from the 4 bytes below
    /// _Ptr before deleting it. Callers must pass the same count and size they used to allocate, or
    /// the wrong path is taken.
    /// </summary>
    internal unsafe static void deallocate(void* _Ptr, uint _Count, uint _Sz)
    {
        if (_Count > uint.MaxValue / _Sz)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        if (4096u <= _Count * _Sz)
        {
            // A large block must be 32-byte aligned, or it did not come from the aligned path.
            if (((nint)_Ptr & 0x1F) != 0)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            uint raw = (uint)(*(int*)((nint)_Ptr - 4));
            if (!(raw < (nuint)(nint)_Ptr))
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // The distance from the raw block must fall within 4 to 35 bytes, the only range the
            // aligned path can produce.
            uint offset = (uint)(int)((nint)_Ptr - (int)raw);
            if (4u > offset)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            if (offset > 35u)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            _Ptr = (void*)raw;
        }
        delete(_Ptr);
    }

    /// <summary>
    /// The version number lives at byte offset 20. Reading it first asserts that the object is open
    /// for read.
    /// </summary>
    internal unsafe static uint version(SPDSExtProxyEnt* self)
    {
        assertReadEnabled((AcDbObject*)self);
        return (uint)(*(int*)((nint)self + 20));
    }

    /// <summary>
    /// Asserts the object is open for write, recording undo and marking it modified, before storing
    /// the new version at offset 20. It always returns eOk.
    /// </summary>
    internal unsafe static Acad.ErrorStatus setVersion(SPDSExtProxyEnt* self, uint version)
    {
        assertWriteEnabled((AcDbObject*)self, true, true);
        *(int*)((nint)self + 20) = (int)version;
        return Acad.ErrorStatus.eOk;
    }

    /// <summary>
    /// As with releaseVector, storage is freed only if the first word is non-zero.
    /// </summary>
    internal unsafe static void releaseTupleVector(TupleVector* self)
    {
        if (*(int*)self != 0)
        {
            freeTupleVectorStorage((TupleVectorStorage*)self);
        }
    }

    /// <summary>
    /// The entity overrides from here to type report fixed answers: planarity is not applicable,
    /// there is no world line, the viewport draw returns 0, nothing is persistent, and the drawable
    /// is plain geometry.
    /// </summary>
    internal unsafe static Acad.ErrorStatus isPlanar(AcDbEntity* self, AcGePlane* plane, AcDb.Planarity* planarity)
    {
        return Acad.ErrorStatus.eNotApplicable;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool worldLine(AcDbEntity* self)
    {
        return false;
    }

    internal unsafe static uint subWorldDraw(AcGiDrawable* self, AcGiViewportDraw* viewportDraw)
    {
        return 0u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool isPersistent(AcGiDrawable* self, uint first, uint second, [MarshalAs(UnmanagedType.U1)] bool flag)
    {
        return false;
    }

    internal unsafe static AcGiDrawable.DrawableType type(AcGiDrawable* self)
    {
        return AcGiDrawable.DrawableType.kGeometry;
    }

    /// <summary>
    /// Erasing the entity only forwards to the native erased call on the same object.
    /// </summary>
    internal unsafe static void subErase(AcDbEntity* self)
    {
        erased((AcDbObject*)self);
    }

    /// <summary>
    /// Each FallOut overload throws in every case. This one wraps both the primary failure and the
    /// exception raised while cleaning up after it.
    /// </summary>
    internal static void FallOut(Exception innerException, Exception nestedException)
    {
        throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void FallOut(string errorMessage)
    {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
    }

    internal static void FallOut(string errorMessage, Exception innerException)
    {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Registers the handler to run when the module is uninitialized. InitializeUnloadEvents uses
    /// it for DomainUnload.
    /// </summary>
    internal static void PinModule(EventHandler handler)
    {
        CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Reads a native GUID field by field: a 4-byte Data1 at offset 0, two 2-byte fields at offsets
    /// 4 and 6, then the eight Data4 bytes at offsets 8 to 15, and feeds them to the matching Guid
    /// constructor.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static Guid guidCast(_GUID* guid)
    {
        return new Guid(
            *(int*)guid,
            *((short*)guid + 2),
            *((short*)guid + 3),
            *((byte*)guid + 8),
            *((byte*)guid + 9),
            *((byte*)guid + 10),
            *((byte*)guid + 11),
            *((byte*)guid + 12),
            *((byte*)guid + 13),
            *((byte*)guid + 14),
            *((byte*)guid + 15)
        );
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        // Only loader reasons above 1 count as safe. With the Windows DllMain numbering, those are
        // the thread attach and detach calls, never process attach or detach.
        return __scrt_native_dllmain_reason > 1u;
    }

    [SecuritySafeCritical]
    internal unsafe static int _unloadTypelibraryHelper(void* cookie)
    {
        // Performs no cleanup and reports 0.
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    [SecuritySafeCritical]
    internal static bool __scrt_is_system_thread()
    {
        // True during process attach before ik is set, or during process detach when it is clear
        // and native startup has been reset to uninitialized.
        return (isProcessAttach() && !ik) || (isProcessDetach() && !it && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_GlobalStartupReason()
    {
        return globalStartupReason;
    }

    internal static void beginGlobalStartup()
    {
        s_globalstartupready = 0;
    }

    internal static void endGlobalStartup()
    {
        s_updateready = 0;
    }

    internal static void BeginNativeDynamicInitializers()
    {
        NativeDynamicInitializersComplete = false;
    }

    internal static void BeginManagedDynamicInitializers()
    {
        Progress_ManagedDynamicInitializers = CrtImplementationDetails.Progress.kInProgress;
    }

    internal static void FinishManagedDynamicInitializers()
    {
        Progress_NativeDynamicInitializers = CrtImplementationDetails.Progress.kInProgress;
    }

    internal static void BeginModuleUninitializers()
    {
        Progress_UnmanagedAssemblyStartup = CrtImplementationDetails.Progress.kInProgress;
    }

    internal static void FinishModuleUninitializers()
    {
        Progress_GlobalStartup = CrtImplementationDetails.Progress.kInProgress;
    }

    /// <summary>
    /// The failure message is set before the exit list is created, so a throw at this stage reports
    /// the default-domain step.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static void InitializeDefaultDomain(CrtImplementationDetails.LanguageSupport* self)
    {
        _SetUninitMessage((ErrorMessageHandle*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        initializeExitList();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void InitializeUnloadEvents(CrtImplementationDetails.LanguageSupport* self)
    {
        // As with every stage, the message is set first, so a failure while registering
        // DomainUnload names this step.
        _SetUninitMessage((ErrorMessageHandle*)self, "The C++ module failed to load during registration for the unload events.\n");
        PinModule(new EventHandler(DomainUnload));
    }

    [SecurityCritical]
    internal static void UninitializeManagedResources()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs the module exit callbacks, then shuts down the native runtime only if it was started,
    /// resetting both the startup state and the flag so shutdown cannot run twice.
    /// </summary>
    [SecurityCritical]
    internal unsafe static int _unloadTypelibrary(void* cookie)
    {
        _exit_callback();
        ik = false;
        if (nativeStarted)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            nativeStarted = false;
        }
        it = false;
        return 0;
    }

    /// <summary>
    /// Runs at most once per startup: it needs s_globalstartupready to be non-zero and must be the
    /// caller that flips s_updateready from 0 to 1. Only the domain that brings
    /// initializedDomainCount to 0 also tears down the default domain.
    /// </summary>
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void DomainUnload(object sender, EventArgs e)
    {
        if (s_globalstartupready != 0 && Interlocked.Exchange(ref s_updateready, 1) == 0)
        {
            // The count is decided before cleanup starts, so a cleanup failure cannot change which
            // caller is the last reference.
            bool lastReference = Interlocked.Decrement(ref initializedDomainCount) == 0;
            UninitializeManagedResources();
            if (lastReference)
            {
                UninitializeDefaultDomain();
            }
        }
    }

    /// <summary>
    /// Undoes the domain count taken by Initialize. Any exception thrown during cleanup becomes a
    /// single exception that carries both the original load failure and the cleanup failure.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal unsafe static void UninitializeManagedResourcesWithExceptionCatch(CrtImplementationDetails.LanguageSupport* self, Exception innerException)
    {
        try
        {
            bool lastReference = Interlocked.Decrement(ref initializedDomainCount) == 0;
            UninitializeManagedResources();
            if (lastReference)
            {
                UninitializeDefaultDomain();
            }
        }
        catch (Exception ex)
        {
            FallOut(innerException, ex);
        }
        catch
        {
            FallOut(innerException, null);
        }
    }

    /// <summary>
    /// Allocates the GCHandle slot that holds the current failure message.
    /// LanguageSupportDestructor frees it.
    /// </summary>
    [SecurityCritical]
    internal unsafe static CrtImplementationDetails.LanguageSupport* LanguageSupportConstructor(CrtImplementationDetails.LanguageSupport* self)
    {
        _Alloc_errMsg((ErrorMessageHandle*)self);
        return self;
    }

    [SecurityCritical]
    internal unsafe static void LanguageSupportDestructor(CrtImplementationDetails.LanguageSupport* self)
    {
        _Free_errMsg((ErrorMessageHandle*)self);
    }

    /// <summary>
    /// Counts this domain, then runs _Initialize. On any failure, it undoes the count if the count
    /// was taken and throws a module-load exception carrying the most recent stage message.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void Initialize(CrtImplementationDetails.LanguageSupport* self)
    {
        bool domainCounted = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            _SetUninitMessage((ErrorMessageHandle*)self, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // The increment and the flag are set inside a finally block of a constrained region,
            // so they cannot be separated by an asynchronous abort. The catch blocks can then
            // trust domainCounted.
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref initializedDomainCount);
                domainCounted = true;
            }
            _Initialize(self);
        }
        catch (Exception ex)
        {
            if (domainCounted)
            {
                UninitializeManagedResourcesWithExceptionCatch(self, ex);
            }
            // _Initialize may have replaced the message along the way, so the exception names the
            // last stage that was reached.
            FallOut(_GetUninitMessage((ErrorMessageHandle*)self), ex);
        }
        catch
        {
            if (domainCounted)
            {
                UninitializeManagedResourcesWithExceptionCatch(self, null);
            }
            FallOut(_GetUninitMessage((ErrorMessageHandle*)self), null);
        }
    }

    /// <summary>
    /// Reads the message back through the handle stored in the slot. It returns null if no message
    /// was ever set.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static string _GetUninitMessage(ErrorMessageHandle* info)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)info));
        return (string)handle.Target;
    }

    /// <summary>
    /// Changes only the handle's target, so the slot value stays valid for later reads.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static ErrorMessageHandle* _SetUninitMessage(ErrorMessageHandle* info, string message)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)info));
        handle.Target = message;
        return info;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void _Free_errMsg(ErrorMessageHandle* info)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)info));
        handle.Free();
        *(int*)info = 0;
    }

    /// <summary>
    /// Creates the handle with a null target and stores it as an int in the first 4 bytes of info.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static ErrorMessageHandle* _Alloc_errMsg(ErrorMessageHandle* info)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)info = (int)handle.ToPointer();
        return info;
    }

    /// <summary>
    /// Returns the lock-object handle boxed as a GCHandle, or null when s_fls_key is null.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static ValueType _get_s_fls_data()
    {
        if (s_fls_key != null)
        {
            return GCHandle.FromIntPtr(new IntPtr(s_fls_key));
        }
        return null;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void _set_s_fls_data(object value)
    {
        // The key is cleared before setFlsObject installs the new object.
        s_fls_key = null;
        setFlsObject(value);
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool _get_s_fls_data_exists()
    {
        return flsObject() != null;
    }

    /// <summary>
    /// The first entry creates the lock object and resets the count to 0, and every entry then adds
    /// 1. For example, two nested entries reach 2, and two matching leaves bring the count back to
    /// 0 and free the object.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void _ensure_fls_exists()
    {
        if (!_get_s_fls_data_exists())
        {
            _set_s_fls_data(new object());
            s_scEnclave = 0;
        }
        s_scEnclave++;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void _decrement_scEnclave()
    {
        s_scEnclave--;
        if (s_scEnclave == 0)
        {
            freeFlsObject();
        }
    }

    /// <summary>
    /// Blocks on the monitor of the shared lock object. Each acquire must be paired with
    /// _release_critical_resource on the same thread.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void _acquire_critical_resource()
    {
        Monitor.Enter(flsObject());
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void _release_critical_resource()
    {
        Monitor.Exit(flsObject());
    }

    /// <summary>
    /// Locks only when the lock object exists and reports whether it locked. The caller should
    /// release only when this returned true.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool _try_acquire_critical_resource()
    {
        bool result = false;
        if (_get_s_fls_data_exists())
        {
            _acquire_critical_resource();
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool _try_release_critical_resource()
    {
        bool result = false;
        if (_get_s_fls_data_exists())
        {
            _release_critical_resource();
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool _try_enter_critical_section()
    {
        // Creating the object if it is missing means this normally returns true. It also counts
        // one nesting level that _leave_critical_section must undo.
        _ensure_fls_exists();
        return _get_s_fls_data_exists();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void _leave_critical_section()
    {
        _decrement_scEnclave();
    }

    /// <summary>
    /// Appends func to the encoded exit list given by the three pointers, growing the list when it
    /// is full. It returns 0 when func was stored, and -1 for a null func, when the lock object is
    /// missing, or when growth runs out of memory.
    /// </summary>
    [SecurityCritical]
    internal unsafe static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
    {
        delegate*<void> registered = null;
        if (func == null)
        {
            return -1;
        }
        if (_try_acquire_critical_resource())
        {
            try
            {
                try
                {
                    // The stored begin and end are encoded, so they are decoded before their
                    // difference gives the used byte count, 4 bytes per entry.
                    delegate*<void>* begin = (delegate*<void>*)DecodePointer((void*)*__ponexitbegin_e);
                    delegate*<void>* end = (delegate*<void>*)DecodePointer((void*)*__ponexitend_e);
                    int usedBytes = (int)((nint)end - (nint)begin);
                    // The list is full when the used entries reach the capacity. For example, with
                    // capacity 32 and 32 entries, 31 < 32 and the list grows. A capacity of 0
                    // makes the left side wrap to uint.MaxValue, so that test never triggers
                    // growth.
                    if (*__pexit_list_size - 1u < (uint)usedBytes >> 2)
                    {
                        try
                        {
                            uint currentBytes = *__pexit_list_size * 4u;
                            // Growth roughly doubles the list, adding at most 2048 bytes. For
                            // example, with capacity 32 the block grows from 128 to 256 bytes and
                            // the capacity to 64, while with capacity 1000 it grows by 512
                            // entries.
                            uint growBytes = currentBytes < 2048u ? currentBytes : 2048u;
                            IntPtr newSize = new IntPtr((int)(currentBytes + growBytes));
                            IntPtr oldBlock = new IntPtr((void*)begin);
                            IntPtr newBlock = Marshal.ReAllocHGlobal(oldBlock, newSize);
                            end = (delegate*<void>*)((nint)newBlock.ToPointer() + usedBytes);
                            begin = (delegate*<void>*)newBlock.ToPointer();
                            uint currentCount = *__pexit_list_size;
                            uint growCount = 512u < currentCount ? 512u : currentCount;
                            *__pexit_list_size = currentCount + growCount;
                        }
                        catch (OutOfMemoryException)
                        {
                            // If doubling runs out of memory, the code retries with just 4 more
                            // entries (16 bytes). If that also fails, the outer catch leaves
                            // registered null and the call returns -1.
                            IntPtr newSize = new IntPtr((int)(*__pexit_list_size * 4u + 16u));
                            IntPtr oldBlock = new IntPtr((void*)begin);
                            IntPtr newBlock = Marshal.ReAllocHGlobal(oldBlock, newSize);
                            end = (delegate*<void>*)((nint)newBlock.ToPointer() - (nint)begin + (nint)end);
                            begin = (delegate*<void>*)newBlock.ToPointer();
                            *__pexit_list_size = *__pexit_list_size + 4u;
                        }
                    }
                    *end = func;
                    // After the store, end advances one 4-byte entry, and both pointers are
                    // encoded again before being written back.
                    end = (delegate*<void>*)((nint)end + 4);
                    registered = func;
                    *__ponexitbegin_e = (delegate*<void>*)EncodePointer((void*)begin);
                    *__ponexitend_e = (delegate*<void>*)EncodePointer((void*)end);
                }
                catch (OutOfMemoryException)
                {
                }
            }
            finally
            {
                _try_release_critical_resource();
            }
            // Success is decided after the lock is released in the finally block, so the lock is
            // freed on every path.
            if (registered != null)
            {
                return 0;
            }
        }
        return -1;
    }

    /// <summary>
    /// Creates the module exit list with room for 32 entries (128 bytes). begin and end start out
    /// equal, meaning the list is empty. It returns 1 only if the critical section could be
    /// entered, and 0 otherwise.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static int _initatexit_m()
    {
        int result = 0;
        if (_try_enter_critical_section())
        {
            __onexitbegin_m = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(128).ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size_m = 32u;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Same setup as _initatexit_m, applied to the app-domain exit list. It returns 1 even when the
    /// critical section could not be entered.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static int _initatexit_app_domain()
    {
        if (_try_enter_critical_section())
        {
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(128).ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle ThisModuleHandle()
    {
        // Gets the handle of the module that defines ThisModule, used to resolve method tokens
        // within that module.
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the pointer value as a metadata method token, resolves it in this module, and returns
    /// the method's native entry point as a function pointer.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static delegate*<void*> ResolveMethodAddress(delegate*<void*> methodToken)
    {
        ModuleHandle moduleHandle = ThisModuleHandle();
        RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
        IntPtr functionPointer = methodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
