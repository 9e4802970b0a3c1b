/*
 * Tests DwgFields' text listing and indexer, and the DwgListFiler helpers of Module1, which record
 * filer calls as method-and-value entries in a list and replay them. DwgListFilerTests zeroes a
 * DwgListFiler block in unmanaged memory, attaches an empty field list through the handle inside
 * it, and frees both in Dispose. xUnit builds a new instance for each test, so every test starts
 * on an empty list at position 0.
 */
using System ;
using System . Collections . Generic ;
using System . Runtime . InteropServices ;
using Autodesk . AutoCAD . DatabaseServices ;
using Telrarex . Common ;
using Xunit ;

public class DwgFieldsTests {
	/// <summary>
	/// Sets the field list that DwgFields reads, so the tests need no filer.
	/// </summary>
	class Fields : DwgFields {
		public Fields ( List<DwgField> fields ) {
			m_fields = fields ;
		}
	}

	[ Fact ]
	public void FieldsTextListsEachFieldAndTheIndexerChangesItsValue ( ) {
		Fields fields = new Fields ( new List<DwgField> {
			new DwgField { method = "writeObjectId" , value = new ObjectId ( new IntPtr ( 0x1F ) ) } ,
			new DwgField { method = "writeString" , value = null } ,
		} ) ;
		string nl = Environment . NewLine ;
		Assert . Equal ( "0: writeObjectId; ObjectId {handle = 1F}" + nl + "1: writeString; {null}" + nl , fields . FieldsText ) ;
		fields [ 1 ] = 3 ;
		Assert . Equal ( 3 , fields [ 1 ] ) ;
		Assert . Equal ( 2 , fields . FieldCount ) ;
		// A null list counts as zero fields rather than throwing.
		Assert . Equal ( 0 , new Fields ( null ) . FieldCount ) ;
	}
}

public unsafe class DwgListFilerTests : IDisposable {
	readonly IntPtr m_memory = Marshal . AllocHGlobal ( sizeof ( DwgListFiler ) ) ;
	DwgListFiler * Filer => ( DwgListFiler * ) m_memory ;
	/// <summary>
	/// The field-list handle lies 12 bytes into the 20-byte filer.
	/// </summary>
	DwgFieldListHandle * Holder => ( DwgFieldListHandle * ) ( ( byte * ) m_memory + 12 ) ;

	public DwgListFilerTests ( ) {
		Marshal . Copy ( new byte [ sizeof ( DwgListFiler ) ] , 0 , m_memory , sizeof ( DwgListFiler ) ) ;
		Module1 . allocStorage ( Holder ) ;
		Module1 . setStorage ( Holder , new List<DwgField> ( ) ) ;
	}

	public void Dispose ( ) {
		Module1 . freeStorage ( Holder ) ;
		Marshal . FreeHGlobal ( m_memory ) ;
	}

	[ Fact ]
	public void RecordsFieldsAndReplaysThemInOrder ( ) {
		ObjectId id = new ObjectId ( new IntPtr ( 9 ) ) ;
		Module1 . write ( Filer , "writeInt32" , 7 ) ;
		Module1 . write ( Filer , "writeObjectId" , id ) ;
		Module1 . write ( Filer , "writeString" , null ) ;
		// tell counts entries, not bytes, so three writes leave position 3, and seek to 0 rewinds
		// to the first entry.
		Assert . Equal ( 3L , Module1 . tell ( Filer ) ) ;
		Module1 . seek ( Filer , 0 , 0 ) ;
		Assert . Equal ( 7 , Module1 . read ( Filer , "writeInt32" ) . value ) ;
		Assert . Equal ( id , Module1 . read ( Filer , "writeObjectId" ) . value ) ;
		Assert . Null ( Module1 . read ( Filer , "writeString" ) . value ) ;
		// This filer reports itself as a copy filer.
		Assert . Equal ( AcDb . FilerType . kCopyFiler , Module1 . filerType ( Filer ) ) ;
	}

	[ Fact ]
	public void ReadOfAnotherMethodOrPastTheEndFails ( ) {
		Module1 . write ( Filer , "writeInt32" , 7 ) ;
		Module1 . seek ( Filer , 0 , 0 ) ;
		// read compares the requested method with the recorded one before giving the value, and
		// reading past the last entry fails with a different message.
		Assert . Equal ( "Read data is incompatible with written" , Assert . Throws<Exception> ( ( ) => Module1 . read ( Filer , "writeDouble" ) ) . Message ) ;
		Module1 . read ( Filer , "writeInt32" ) ;
		Assert . Equal ( "No data to read" , Assert . Throws<Exception> ( ( ) => Module1 . read ( Filer , "writeInt32" ) ) . Message ) ;
	}

	[ Fact ]
	public void WriteAfterSeekingBackOverwrites ( ) {
		Module1 . write ( Filer , "a" , 1 ) ;
		Module1 . write ( Filer , "b" , 2 ) ;
		Module1 . write ( Filer , "c" , 3 ) ;
		// Writing at position 1 replaces that entry rather than inserting, so the list keeps three
		// entries and the position moves to 2.
		Module1 . seek ( Filer , 1 , 0 ) ;
		Module1 . write ( Filer , "x" , 9 ) ;
		Assert . Equal ( 2L , Module1 . tell ( Filer ) ) ;
		Assert . Equal ( "a; 1|x; 9|c; 3" , string . Join ( "|" , Module1 . storage ( Holder ) ) ) ;
	}

	[ Fact ]
	public void FilerStatusIsSetAndReset ( ) {
		Module1 . setFilerStatus ( Filer , Acad . ErrorStatus . eInvalidIndex ) ;
		Assert . Equal ( Acad . ErrorStatus . eInvalidIndex , Module1 . filerStatus ( Filer ) ) ;
		Module1 . resetFilerStatus ( Filer ) ;
		Assert . Equal ( Acad . ErrorStatus . eOk , Module1 . filerStatus ( Filer ) ) ;
	}
}
