/*
 * Tests two parts of ProxyEnt. Version is written to and read from the native entity's memory at
 * byte offset 20. The static ProxyHappened event calls the handlers still added when it is raised,
 * passing the raised id.
 */
using System ;
using System . Collections . Generic ;
using System . Runtime . InteropServices ;
using Autodesk . AutoCAD . DatabaseServices ;
using Telrarex . Proxies ;
using Xunit ;

public unsafe class ProxyEntTests {
	/// <summary>
	/// The subclass reaches the protected raise_ProxyHappened; its private constructor is not
	/// called here.
	/// </summary>
	class RaisingProxyEnt : ProxyEnt {
		RaisingProxyEnt ( ) : base ( IntPtr . Zero , false ) {
		}
		public static void Raise ( ObjectId id ) {
			raise_ProxyHappened ( id ) ;
		}
	}

	[ Fact ]
	public void VersionIsSetAndReadBackThroughTheNativeEntity ( ) {
		// The block is sized by the native struct and then zeroed, since AllocHGlobal leaves it
		// uninitialized.
		IntPtr native = Marshal . AllocHGlobal ( sizeof ( SPDSExtProxyEnt ) ) ;
		Marshal . Copy ( new byte [ sizeof ( SPDSExtProxyEnt ) ] , 0 , native , sizeof ( SPDSExtProxyEnt ) ) ;
		ProxyEnt proxy = new ProxyEnt ( native , false ) ;
		proxy . Version = 5 ;
		Assert . Equal ( 5u , proxy . Version ) ;
		// Version is stored as a 32-bit int at byte 20 of the native struct.
		Assert . Equal ( 5 , Marshal . ReadInt32 ( native , 20 ) ) ;
		Marshal . FreeHGlobal ( native ) ;
	}

	[ Fact ]
	public void ProxyHappenedCallsTheAddedHandlersWithTheId ( ) {
		List<ObjectId> first = new List<ObjectId> ( ) , second = new List<ObjectId> ( ) ;
		// removed is taken off after the first raise, so it sees only id 1, while kept sees ids 1
		// and 2.
		ProxyEventHandler removed = id => first . Add ( id ) , kept = id => second . Add ( id ) ;
		ProxyEnt . ProxyHappened += removed ;
		ProxyEnt . ProxyHappened += kept ;
		RaisingProxyEnt . Raise ( new ObjectId ( new IntPtr ( 1 ) ) ) ;
		ProxyEnt . ProxyHappened -= removed ;
		RaisingProxyEnt . Raise ( new ObjectId ( new IntPtr ( 2 ) ) ) ;
		// The event is static, so both handlers are removed to keep them out of other tests.
		ProxyEnt . ProxyHappened -= kept ;
		Assert . Equal ( new [ ] { new ObjectId ( new IntPtr ( 1 ) ) } , first ) ;
		Assert . Equal ( new [ ] { new ObjectId ( new IntPtr ( 1 ) ) , new ObjectId ( new IntPtr ( 2 ) ) } , second ) ;
	}
}
