/*
 * Builds an object-snap point reference from a managed PointRef and attaches it, at a given point
 * index, to a native dimension association for the dimension with dimObjId, then posts that
 * association, all through Module1's native calls. The object ids of the reference's path go into
 * a native id array, which, with the path's subentity id, forms the full subentity path that the
 * snap reference is built on.
 */
using Autodesk . AutoCAD . DatabaseServices ;
using Autodesk . AutoCAD . Runtime ;
namespace Telrarex.Entities {
	public partial class AssocUtils {
		public static unsafe void CreateAssociation ( ObjectId dimObjId , int index , PointRef pointRef ) {
			ObjectId [ ] pathIds = pointRef . Path . GetObjectIds ( ) ;
			AcDbObjectIdArray objectIds = default ;
			for ( int i = 0 ; i < pathIds . Length ; i++ ) {
				// insertAt makes slot i exist, and the array's first int holds its data pointer,
				// so element i is written through that pointer, with each id narrowed to 32 bits.
				Module1 . insertAt ( & objectIds , i ) ;
				( ( AcDbObjectId * ) * ( int * ) & objectIds ) [ i ] . m_id = ( int ) pathIds [ i ] . OldIdPtr ;
			}
			AcDbSubentId subentId ;
			subentId . type 	= ( int ) pointRef . Path . SubentId . Type ;
			subentId . index 	= ( int ) pointRef . Path . SubentId . IndexPtr ;
			AcDbFullSubentPath path ;
			Module1 . AcDbFullSubentPathConstructor ( & path , & objectIds , subentId ) ;
			Module1 . releaseArray ( & objectIds ) ;

			AcGePoint3d pt ;
			AcDbOsnapPointRef * osnapRef = ( AcDbOsnapPointRef * ) Module1 . @new ( ( uint ) sizeof ( AcDbOsnapPointRef ) ) ;
			Module1 . AcDbOsnapPointRefConstructor ( osnapRef , GetOsnapType ( pointRef . SnapMask ) , & path , null , GetPoint ( & pt , pointRef . Point ) , null ) ;
			Module1 . AcDbFullSubentPathDestructor ( & path ) ;

			AcDbObjectId dimId ;
			dimId . m_id = ( int ) dimObjId . OldIdPtr ;
			AcDbDimAssoc * dimAssoc = ( AcDbDimAssoc * ) Module1 . @new ( ( uint ) sizeof ( AcDbDimAssoc ) ) ;
			Module1 . AcDbDimAssocConstructor ( dimAssoc ) ;
			Module1 . setDimObjId ( dimAssoc , & dimId ) ;
			// Both setAt and post return statuses that go to Interop.Check, in that order: the
			// point reference is set at index before the association is posted.
			Interop . Check ( ( int ) Module1 . setAt ( dimAssoc , index , ( AcDbPointRef * ) osnapRef ) ) ;
			Interop . Check ( ( int ) Module1 . post ( dimAssoc ) ) ;
		}
	}
}
