// Stand-in for AutoCAD's managed API (acdbmgd, accoremgd): the types and members that Telrarex and its host
// call, and no more. AutoCAD itself is not rebuilt; see README.md.
using System ;
namespace Autodesk . AutoCAD . Runtime {
	[ AttributeUsage ( AttributeTargets . Class ) ]
	public sealed class WrapperAttribute : Attribute {
		public WrapperAttribute ( string name ) {
			Name = name ;
		}
		public string Name { get ; }
	}

	public static class Interop {
		/// <summary>
		/// In this stub a failing status throws InvalidOperationException, unlike AutoCAD, which
		/// throws Autodesk.AutoCAD.Runtime.Exception carrying the ErrorStatus.
		/// </summary>
		public static void Check ( int status ) {
			if ( status != ( int ) Acad . ErrorStatus . eOk ) throw new InvalidOperationException ( "ErrorStatus " + ( Acad . ErrorStatus ) status ) ;
		}
	}
}
namespace Autodesk . AutoCAD . ApplicationServices {
	public static class Application {
	}
}
namespace Autodesk . AutoCAD . EditorInput {
	[ Flags ]
	public enum ObjectSnapMasks {
		End = 1 , Middle = 2 , Center = 4 , Node = 8 , Quadrant = 16 , Intersection = 32 , Insertion = 64 ,
		Perpendicular = 128 , Tangent = 256 , Near = 512 , ApparentIntersection = 2048 , Immediate = 65536
	}
}
namespace Autodesk . AutoCAD . Geometry {
	public struct Point3d {
		public Point3d ( double x , double y , double z ) {
			X = x ;
			Y = y ;
			Z = z ;
		}
		public double X { get ; }
		public double Y { get ; }
		public double Z { get ; }
	}

	public struct Vector3d {
		public Vector3d ( double x , double y , double z ) {
			X = x ;
			Y = y ;
			Z = z ;
		}
		public double X { get ; }
		public double Y { get ; }
		public double Z { get ; }
	}
}
namespace Autodesk . AutoCAD . DatabaseServices {
	// With no drawing database here, an id's own number stands for its handle.
	public struct Handle {
		private readonly long m_value ;
		public Handle ( long value ) {
			m_value = value ;
		}
		public override string ToString ( ) {
			return m_value . ToString ( "X" ) ;
		}
	}

	public struct ObjectId {
		public ObjectId ( IntPtr id ) {
			OldIdPtr = id ;
		}
		public IntPtr OldIdPtr { get ; }
		public Handle Handle {
			get { return new Handle ( OldIdPtr . ToInt64 ( ) ) ; }
		}
	}

	public enum SubentityType {
		Null , Edge
	}

	public struct SubentityId {
		public SubentityId ( SubentityType type , IntPtr index ) {
			Type = type ;
			IndexPtr = index ;
		}
		public SubentityType Type { get ; }
		public IntPtr IndexPtr { get ; }
	}

	public struct FullSubentityPath {
		private readonly ObjectId [ ] m_ids ;
		public FullSubentityPath ( ObjectId [ ] ids , SubentityId subentId ) {
			m_ids = ids ;
			SubentId = subentId ;
		}
		public static FullSubentityPath Null {
			get { return new FullSubentityPath ( ) ; }
		}
		public SubentityId SubentId { get ; }
		public ObjectId [ ] GetObjectIds ( ) {
			return m_ids ?? new ObjectId [ 0 ] ;
		}
	}

	// The managed wrapper of a native entity that the host made.
	public class Entity {
		/// <summary>
		/// autoDelete is ignored in this stub, unlike AutoCAD, where it decides whether disposing
		/// the wrapper deletes the native object.
		/// </summary>
		protected Entity ( IntPtr unmanagedPointer , bool autoDelete ) {
			UnmanagedObject = unmanagedPointer ;
		}
		public IntPtr UnmanagedObject { get ; }
	}
}
