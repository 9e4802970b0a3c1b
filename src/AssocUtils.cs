/*
 * Describes points that dimensions can be associated with, and converts managed values into the
 * native types the association code uses. A PointRef either names a snapped subentity through a
 * path and object-snap mask, or carries a bare point with a null path and a zero mask. AssocUtils
 * turns a mask into a single osnap type and copies managed points into native point structs.
 */
using System . Text ;
using System . Runtime . InteropServices ;
using Autodesk . AutoCAD . DatabaseServices ;
using Autodesk . AutoCAD . ApplicationServices ;
using Autodesk . AutoCAD . EditorInput ;
using Autodesk . AutoCAD . Geometry ;
using Autodesk . AutoCAD . Runtime ;
namespace Telrarex.Entities {
	public class PointRef {
		public FullSubentityPath	Path ;
		public ObjectSnapMasks	SnapMask ;
		public Point3d		Point ;
		public ObjectId	ViewportId ;
		public ObjectId	OverallViewportId ;

		public PointRef ( FullSubentityPath path , ObjectSnapMasks mask ) {
			Path 		= path ;
			SnapMask 	= mask ;
		}

		/// <summary>
		/// A null path with a zero mask marks this reference as a plain coordinate rather than a
		/// snapped subentity.
		/// </summary>
		public PointRef ( Point3d pt ) {
			Path 		= FullSubentityPath . Null ;
			SnapMask 	= 0 ;
			Point 		= pt ;
		}
		public PointRef ( ) {
			Path 		= FullSubentityPath . Null ;
			SnapMask 	= 0 ;
		}
	}
	public partial class AssocUtils {
		public static void CreateAssociation ( ObjectId dimObjId , PointRef pointRef ) {
			CreateAssociation ( dimObjId , 0 , pointRef ) ;
		}

		/// <summary>
		/// Writes the managed coordinates into the caller-owned native struct and returns the same
		/// pointer, so the call can be used inline as an argument; ptr must point to writable
		/// memory.
		/// </summary>
		public static unsafe AcGePoint3d * GetPoint ( AcGePoint3d * ptr , Point3d pt  ) {
			ptr -> x 			= pt . X ;
			ptr -> y 			= pt . Y ;
			ptr -> z 			= pt . Z ;
			return ptr ;
		}

		/// <summary>
		/// Tests the flags in a fixed priority order and returns only the first match, so
		/// End|Middle yields OsEnd and the other bits are dropped; a zero mask yields OsNone.
		/// </summary>
		public static AcDbPointRef . OsnapType GetOsnapType ( ObjectSnapMasks mask ) {
			if ( ( mask & ObjectSnapMasks . End ) != 0 )return AcDbPointRef . OsnapType . OsEnd ;
			if ( ( mask & ObjectSnapMasks . Middle ) != 0 ) return AcDbPointRef . OsnapType . OsMidpoint ;
			if ( ( mask & ObjectSnapMasks . Center ) != 0 ) return AcDbPointRef . OsnapType . OsCenter ;
			if ( ( mask & ObjectSnapMasks . Node ) != 0 )	return AcDbPointRef . OsnapType . OsNode ;
			if ( ( mask & ObjectSnapMasks . Quadrant ) != 0 )return AcDbPointRef . OsnapType . OsQuadrant ;
			if ( ( mask & ObjectSnapMasks . Intersection ) != 0 ) return AcDbPointRef . OsnapType . OsIntersection ;
			if ( ( mask & ObjectSnapMasks . Insertion ) != 0 )	return AcDbPointRef . OsnapType . OsInsertion ;
			if ( ( mask & ObjectSnapMasks . Perpendicular ) != 0 )	return AcDbPointRef . OsnapType . OsPerpendicular ;
			if ( ( mask & ObjectSnapMasks . Tangent ) != 0 ) return AcDbPointRef . OsnapType . OsTangent ;
			if ( ( mask & ObjectSnapMasks . Near ) != 0 )	return AcDbPointRef . OsnapType . OsNearest ;
			if ( ( mask & ObjectSnapMasks . ApparentIntersection ) != 0 ) return AcDbPointRef . OsnapType . OsAppIntersection ;
			if ( ( mask & ObjectSnapMasks . Immediate ) != 0 ) return AcDbPointRef . OsnapType . OsStart ;
			return AcDbPointRef . OsnapType .OsNone ;
		}
	}
}
