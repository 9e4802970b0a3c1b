/*
 * Exposes a list of DwgField entries by index, as a count, and as numbered text lines built from
 * each entry's ToString. The indexer reads and writes only the stored value of an existing entry.
 * m_fields is not assigned in this class, and FieldCount returns 0 while it is null.
 */
using System . Collections ;
using System . Collections . Generic ;
using System . Text ;
using Autodesk . AutoCAD . ApplicationServices ;
using Autodesk . AutoCAD . EditorInput ;
using Autodesk . AutoCAD . DatabaseServices ;
using Autodesk . AutoCAD . Geometry ;
namespace Telrarex . Common {
	public class DwgFields {
		protected List<DwgField> m_fields ;
		public string FieldsText {
			get {
				StringBuilder sb = new StringBuilder ( ) ;
				int i, n = m_fields . Count ;
				for ( i = 0 ; i < n ; i++ ) {
					// Numbering starts at 0, so the first line reads "0: method; value".
					sb . Append (i) ;
					sb . Append ( ": " ) ;
					sb . AppendLine ( m_fields [ i ] . ToString ( ) ) ;
				}
				return sb . ToString ( ) ;
			}
		}

		public object this [ int index ] {
			get { return m_fields [ index ] . value ; }
			set { m_fields [ index ] . value = value ; }
		}

		public int FieldCount {
			get {
				if ( m_fields == null ) return 0 ;
				return m_fields . Count ;
			}
		}
	}
}
