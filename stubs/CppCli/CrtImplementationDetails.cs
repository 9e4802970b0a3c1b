// Stand-in for the parts of MSVC's C++/CLI runtime that the compiler links into a mixed module (msilexit,
// mstartup, gcroot, std::vector): the types and members of Module1 that src/Module1.cs names and does not hold.
// It is compiled into the plug-in's assembly because Module1 is partial and CrtImplementationDetails.ThisModule
// must be in the module. Nothing here starts the runtime's start-up or shutdown.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static bool globalStartupReason;

    internal static bool ik;

    internal static int initializedDomainCount;

    internal static bool nativeStarted;

    internal static bool it;

    internal static unsafe delegate*<void>* __onexitbegin_m;

    internal static unsafe delegate*<void>* __onexitend_m;

    internal static uint __exit_list_size_m;

    internal static __scrt_native_startup_state __scrt_current_native_startup_state;

    internal static uint __scrt_native_dllmain_reason;

    internal static void exceptionDestructor()
    {
    }

    internal unsafe static int _atexit_m(delegate*<void> func)
    {
        fixed (uint* size = &__exit_list_size_m)
        fixed (delegate*<void>** end = &__onexitend_m)
        fixed (delegate*<void>** begin = &__onexitbegin_m)
        {
            return _atexit_helper(func, size, end, begin);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isProcessAttach()
    {
        return __scrt_native_dllmain_reason == 1u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isProcessDetach()
    {
        return __scrt_native_dllmain_reason == 0u;
    }

    internal static void initializeExitList()
    {
        _initatexit_m();
    }

    /// <summary>
    /// Runs only the default-domain, unload-event and app-domain exit-list steps, whereas the
    /// C++/CLI runtime's LanguageSupport initialization also initializes native and per-process
    /// state.
    /// </summary>
    internal unsafe static void _Initialize(CrtImplementationDetails.LanguageSupport* self)
    {
        InitializeDefaultDomain(self);
        InitializeUnloadEvents(self);
        _initatexit_app_domain();
        s_globalstartupready = 1;
    }

    internal unsafe static void UninitializeDefaultDomain()
    {
        _unloadTypelibrary(null);
    }

    internal unsafe static void setFlsObject(object value)
    {
        s_fls_key = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    internal unsafe static object flsObject()
    {
        return s_fls_key == null ? null : GCHandle.FromIntPtr(new IntPtr(s_fls_key)).Target;
    }

    internal unsafe static void freeFlsObject()
    {
        if (s_fls_key != null)
        {
            GCHandle.FromIntPtr(new IntPtr(s_fls_key)).Free();
            s_fls_key = null;
        }
    }

    internal unsafe static void _app_exit_callback()
    {
        runExitList(__onexitbegin_app_domain, __onexitend_app_domain);
        __onexitbegin_app_domain = null;
        __onexitend_app_domain = null;
    }

    internal unsafe static void _exit_callback()
    {
        runExitList(__onexitbegin_m, __onexitend_m);
        __onexitbegin_m = null;
        __onexitend_m = null;
    }

    private unsafe static void runExitList(delegate*<void>* encodedBegin, delegate*<void>* encodedEnd)
    {
        if (encodedBegin == null)
        {
            return;
        }
        delegate*<void>* begin = (delegate*<void>*)DecodePointer(encodedBegin);
        for (delegate*<void>* end = (delegate*<void>*)DecodePointer(encodedEnd); end > begin; )
        {
            end = (delegate*<void>*)((nint)end - 4);
            (*end)();
        }
        Marshal.FreeHGlobal(new IntPtr(begin));
    }
}

internal enum __scrt_native_startup_state
{
    uninitialized,
    initializing,
    initialized
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct _GUID
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct __std_exception_data
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct _EXCEPTION_POINTERS
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct _s__ThrowInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct DwgFieldListHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct ErrorMessageHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct FilerHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct ListHandle
{
}

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    [NativeCppClass]
    internal struct vector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    [NativeCppClass]
    internal struct _Compressed_pair
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct allocator
    {
    }
}

namespace CrtImplementationDetails
{
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct Initializer
    {
    }

    internal enum Progress
    {
        kUninitialized,
        kInProgress,
        kComplete
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct LanguageSupport
    {
    }

    internal class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message) : base(message)
        {
        }

        public ModuleLoadException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
        {
            NestedException = nestedException;
        }

        public Exception NestedException { get; }
    }

    internal sealed class ModuleUninitializer
    {
        internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        /// <summary>
        /// Each handler subscribes itself to DomainUnload and ProcessExit, so handlers run in the
        /// order they were added; the C++/CLI runtime's ModuleUninitializer keeps them on a stack
        /// behind one subscribed handler and runs them in reverse order.
        /// </summary>
        internal void AddHandler(EventHandler handler)
        {
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }
    }

    internal class ThisModule
    {
    }
}
