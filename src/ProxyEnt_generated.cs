/*
 * Wraps a native SPDSExtProxyEnt as a managed AutoCAD entity, reading and writing Version through
 * Module1 calls on the native pointer, with the setter's status passed to Interop.Check. A static
 * ProxyHappened event notifies subscribers with an ObjectId when a derived class calls
 * raise_ProxyHappened.
 */
using System ;
using System . Runtime . CompilerServices ;
using System . Runtime . InteropServices ;
using Autodesk . AutoCAD . Runtime ;
using Autodesk . AutoCAD . DatabaseServices ;
namespace Telrarex.Proxies {

	[ Wrapper ( "SPDSExtProxyEnt" ) ]
	public class ProxyEnt : Entity {
		private static ProxyEventHandler m_proxyHappened ;

		internal ProxyEnt ( IntPtr unmanagedPointer , [ MarshalAs ( UnmanagedType . U1 ) ] bool bAutoDelete ) : base ( unmanagedPointer , bAutoDelete ) {
		}

		internal unsafe SPDSExtProxyEnt * GetImpObj ( ) {
			return ( SPDSExtProxyEnt * ) UnmanagedObject . ToPointer ( ) ;
		}

		public unsafe uint Version {
			get {
				return Module1 . version ( GetImpObj ( ) ) ;
			}
			set {
				Interop . Check ( ( int ) Module1 . setVersion ( GetImpObj ( ) , value ) ) ;
			}
		}

		public static event ProxyEventHandler ProxyHappened {
			// On static accessors Synchronized locks on the type, so concurrent add and remove
			// calls cannot lose each other's updates.
			[ MethodImpl ( MethodImplOptions . Synchronized ) ]
			add {
				m_proxyHappened = ( ProxyEventHandler ) Delegate . Combine ( m_proxyHappened , value ) ;
			}
			[ MethodImpl ( MethodImplOptions . Synchronized ) ]
			remove {
				m_proxyHappened = ( ProxyEventHandler ) Delegate . Remove ( m_proxyHappened , value ) ;
			}
		}

		protected static void raise_ProxyHappened ( ObjectId id ) {
			// Copying the delegate to a local first keeps a concurrent remove from clearing it
			// between the null check and the call.
			ProxyEventHandler handler = m_proxyHappened ;
			if ( handler != null ) handler ( id ) ;
		}
	}

	public delegate void ProxyEventHandler ( ObjectId id ) ;
}
