/*
 * Plays the host's part around the plug-in in three steps and prints each result to the console.
 * First it prints a field list, changes entry 1 through the indexer and prints the list again.
 * Then it wraps a zeroed native block of the size of SPDSExtProxyEnt in the type marked as that
 * struct's wrapper, and round-trips Version through it. Last it attaches two point references to
 * one dimension id, reads both back through the acdb exports, and shows that index 4 is refused.
 */
using System ;
using System . Collections . Generic ;
using System . Linq ;
using System . Reflection ;
using System . Runtime . InteropServices ;
using Autodesk . AutoCAD . DatabaseServices ;
using Autodesk . AutoCAD . EditorInput ;
using Autodesk . AutoCAD . Geometry ;
using Autodesk . AutoCAD . Runtime ;
using Telrarex . Common ;
using Telrarex . Entities ;
using Telrarex . Proxies ;

// Does the host's part, as AutoCAD would, and calls the plug-in's public classes.
static unsafe class Program {
	/// <summary>
	/// Entry 1 is the string field with a null value, the one Main replaces with "Layer 0".
	/// </summary>
	class LineFields : DwgFields {
		public LineFields ( ) {
			m_fields = new List<DwgField> {
				new DwgField { method = "writeObjectId" , value = new ObjectId ( new IntPtr ( 0x2A7 ) ) } ,
				new DwgField { method = "writeString" , value = null } ,
				new DwgField { method = "writeDouble" , value = 2.5 } ,
			} ;
		}
	}

	/// <summary>
	/// These acdb exports read back what the plug-in stored. point fills the caller's buffer
	/// through its second argument. The path filled by getSubentPath0 goes to
	/// AcDbFullSubentPathDestructor once its ids are read.
	/// </summary>
	[ DllImport ( "acdb" ) ] static extern AcDbDimAssoc * dimAssocOf ( AcDbObjectId dimId ) ;
	[ DllImport ( "acdb" ) ] static extern AcDbOsnapPointRef * getAt ( AcDbDimAssoc * dimAssoc , int index ) ;
	[ DllImport ( "acdb" ) ] static extern AcDbPointRef . OsnapType osnapType ( AcDbOsnapPointRef * pointRef ) ;
	[ DllImport ( "acdb" ) ] static extern AcGePoint3d * point ( AcDbOsnapPointRef * pointRef , AcGePoint3d * result ) ;
	[ DllImport ( "acdb" ) ] static extern Acad . ErrorStatus getSubentPath0 ( AcDbOsnapPointRef * pointRef , AcDbFullSubentPath * path ) ;
	[ DllImport ( "acdb" ) ] static extern void AcDbFullSubentPathDestructor ( AcDbFullSubentPath * path ) ;

	static void Main ( ) {
		LineFields fields = new LineFields ( ) ;
		Console . Write ( fields . FieldsText ) ;
		fields [ 1 ] = "Layer 0" ;
		Console . WriteLine ( "after fields [ 1 ] = \"Layer 0\":" ) ;
		Console . Write ( fields . FieldsText ) ;

		// First throws InvalidOperationException if no type carries a WrapperAttribute named
		// SPDSExtProxyEnt; ?. skips the types without the attribute.
		Type wrapper = typeof ( ProxyEnt ) . Assembly . GetTypes ( ) . First ( t => t . GetCustomAttribute<WrapperAttribute> ( ) ?. Name == "SPDSExtProxyEnt" ) ;
		// The native layout is looked up by its bare name, so it must sit in the global namespace
		// of that assembly; a null type makes SizeOf throw.
		int size = Marshal . SizeOf ( wrapper . Assembly . GetType ( "SPDSExtProxyEnt" ) ) ;
		IntPtr native = Marshal . AllocHGlobal ( size ) ;
		// AllocHGlobal does not zero the block, so a zero array is copied over it before the
		// wrapper reads any field.
		Marshal . Copy ( new byte [ size ] , 0 , native , size ) ;
		// The binding flags reach the non-public constructor, which takes the native pointer and
		// autoDelete false; this method frees the block after the loop, so proxy is not used after
		// that.
		ProxyEnt proxy = ( ProxyEnt ) Activator . CreateInstance ( wrapper , BindingFlags . NonPublic | BindingFlags . Instance , null , new object [ ] { native , false } , null ) ;
		foreach ( uint version in new uint [ ] { 2 , 7 } ) {
			proxy . Version = version ;
			Console . WriteLine ( "SPDSExtProxyEnt wrapped in " + wrapper . Name + ": Version set to " + version + ", read back " + proxy . Version ) ;
		}
		Marshal . FreeHGlobal ( native ) ;

		ObjectId dimId = new ObjectId ( new IntPtr ( 0x100 ) ) ;
		FullSubentityPath path = new FullSubentityPath ( new [ ] { new ObjectId ( new IntPtr ( 0x101 ) ) , new ObjectId ( new IntPtr ( 0x102 ) ) } , new SubentityId ( SubentityType . Edge , new IntPtr ( 1 ) ) ) ;
		// With no index given, the tests read this reference back at index 0. End and Middle are
		// both set, and the first matching mask in order wins, so it reads back as OsEnd.
		AssocUtils . CreateAssociation ( dimId , new PointRef ( path , ObjectSnapMasks . End | ObjectSnapMasks . Middle ) { Point = new Point3d ( 1 , 2 , 0 ) } ) ;
		// Index 1 holds a reference with a point only and no subentity path.
		AssocUtils . CreateAssociation ( dimId , 1 , new PointRef ( new Point3d ( 4 , 5 , 6 ) ) ) ;
		// Native ids are 32 bits wide, so the id's pointer is narrowed to int.
		AcDbDimAssoc * dimAssoc = dimAssocOf ( new AcDbObjectId { m_id = ( int ) dimId . OldIdPtr } ) ;
		for ( int index = 0 ; index < 2 ; index++ ) {
			AcDbOsnapPointRef * pointRef = getAt ( dimAssoc , index ) ;
			AcGePoint3d pt ;
			point ( pointRef , & pt ) ;
			AcDbFullSubentPath refPath ;
			Interop . Check ( ( int ) getSubentPath0 ( pointRef , & refPath ) ) ;
			string ids = "" ;
			// ids is the 32-bit address of logicalLength ints; for index 0 they print in hex as
			// 101 and 102.
			for ( int i = 0 ; i < refPath . logicalLength ; i++ ) ids += " " + ( ( int * ) refPath . ids ) [ i ] . ToString ( "X" ) ;
			AcDbFullSubentPathDestructor ( & refPath ) ;
			Console . WriteLine ( "dimension " + dimId . Handle + ", point reference " + index + ": " + osnapType ( pointRef ) + " at (" + pt . x + ", " + pt . y + ", " + pt . z + "), path ids {" + ids + " }" ) ;
		}
		// The tests show that index 4 throws with the message "ErrorStatus eInvalidIndex", which
		// is printed here.
		try {
			AssocUtils . CreateAssociation ( dimId , 4 , new PointRef ( new Point3d ( 7 , 8 , 9 ) ) ) ;
		} catch ( InvalidOperationException e ) {
			Console . WriteLine ( "point reference 4 refused: " + e . Message ) ;
		}
	}
}
