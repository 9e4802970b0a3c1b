/*
 * Checks AssocUtils against the native side. A point reference written through CreateAssociation
 * is read back from the dimension with its snap type, point and subentity path. An out-of-range
 * index throws and leaves no association for the dimension. The osnap type is taken from the first
 * set mask in a fixed order.
 */
using System ;
using System . Runtime . InteropServices ;
using Autodesk . AutoCAD . DatabaseServices ;
using Autodesk . AutoCAD . EditorInput ;
using Autodesk . AutoCAD . Geometry ;
using Telrarex . Entities ;
using Xunit ;

public unsafe class AssocUtilsTests {
	[ DllImport ( "acdb" ) ] static extern AcDbDimAssoc * dimAssocOf ( AcDbObjectId dimId ) ;
	[ DllImport ( "acdb" ) ] static extern AcGePoint3d * point ( AcDbOsnapPointRef * pointRef , AcGePoint3d * result ) ;

	[ Fact ]
	public void AssociationIsReadBackFromTheDimension ( ) {
		FullSubentityPath path = new FullSubentityPath ( new [ ] { new ObjectId ( new IntPtr ( 0x501 ) ) , new ObjectId ( new IntPtr ( 0x502 ) ) } , new SubentityId ( SubentityType . Edge , new IntPtr ( 3 ) ) ) ;
		AssocUtils . CreateAssociation ( new ObjectId ( new IntPtr ( 0x500 ) ) , new PointRef ( path , ObjectSnapMasks . Middle ) { Point = new Point3d ( 1 , 2 , 3 ) } ) ;

		// m_id 0x500 matches the dimension id's pointer, since native ids are int. Index 0 is
		// where the overload without an index put the reference.
		AcDbOsnapPointRef * pointRef = ( AcDbOsnapPointRef * ) Module1 . getAt ( dimAssocOf ( new AcDbObjectId { m_id = 0x500 } ) , 0 ) ;
		Assert . Equal ( AcDbPointRef . OsnapType . OsMidpoint , Module1 . osnapType ( pointRef ) ) ;
		AcGePoint3d pt ;
		point ( pointRef , & pt ) ;
		Assert . Equal ( new [ ] { 1.0 , 2.0 , 3.0 } , new [ ] { pt . x , pt . y , pt . z } ) ;
		AcDbFullSubentPath refPath ;
		Assert . Equal ( Acad . ErrorStatus . eOk , Module1 . getSubentPath0 ( pointRef , & refPath ) ) ;
		int * ids = ( int * ) refPath . ids ;
		// Expected: logicalLength 2, ids 0x501 and 0x502, then the subentity type Edge (1 in this
		// enum) and index 3, all taken from the path built above.
		Assert . Equal ( new [ ] { 2 , 0x501 , 0x502 , ( int ) SubentityType . Edge , 3 } , new [ ] { refPath . logicalLength , ids [ 0 ] , ids [ 1 ] , refPath . subentId . type , refPath . subentId . index } ) ;
		// Releases the path's id array after it has been read.
		Module1 . AcDbFullSubentPathDestructor ( & refPath ) ;
	}

	[ Fact ]
	public void PointReferenceOutsideTheDimensionsIsRefused ( ) {
		// A fresh id, 0x600, so the null check below shows the failing call created no
		// association.
		InvalidOperationException e = Assert . Throws<InvalidOperationException> ( ( ) => AssocUtils . CreateAssociation ( new ObjectId ( new IntPtr ( 0x600 ) ) , 4 , new PointRef ( new Point3d ( 1 , 2 , 3 ) ) ) ) ;
		Assert . Equal ( "ErrorStatus eInvalidIndex" , e . Message ) ;
		Assert . True ( dimAssocOf ( new AcDbObjectId { m_id = 0x600 } ) == null ) ;
	}

	[ Fact ]
	public void OsnapTypeIsTheFirstMatchingMaskInOrder ( ) {
		// With both masks set the result is OsEnd, because End is tested before Middle. Immediate
		// maps to OsStart, and no mask maps to OsNone.
		Assert . Equal ( AcDbPointRef . OsnapType . OsEnd , AssocUtils . GetOsnapType ( ObjectSnapMasks . Middle | ObjectSnapMasks . End ) ) ;
		Assert . Equal ( AcDbPointRef . OsnapType . OsStart , AssocUtils . GetOsnapType ( ObjectSnapMasks . Immediate ) ) ;
		Assert . Equal ( AcDbPointRef . OsnapType . OsNone , AssocUtils . GetOsnapType ( 0 ) ) ;
	}
}
