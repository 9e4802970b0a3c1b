/*
 * Pairs a stored value with a method label and formats them as "method; value", printing null as
 * {null} and an ObjectId by its handle.
 */
using System . Collections ;
using System . Collections . Generic ;
using System . Text ;
using Autodesk . AutoCAD . ApplicationServices ;
using Autodesk . AutoCAD . EditorInput ;
using Autodesk . AutoCAD . DatabaseServices ;
using Autodesk . AutoCAD . Geometry ;
namespace Telrarex . Common {
	public class DwgField {
		public object value ;
		public string method ;
		public override string ToString ( ) {
			return method + "; " + ToStr ( value ) ;
		}

		public string ToStr ( object val ) {
			if ( val == null ) return "{null}" ;
			// Compares the exact runtime type, so only a boxed ObjectId takes this branch.
			if ( val . GetType ( ) == typeof ( ObjectId ) ) {
				ObjectId o = (ObjectId) val ;
				return "ObjectId {handle = " + o . Handle . ToString ( ) + "}" ;
			}
			return val . ToString ( ) ;
		}
	}
}
