/*
 * Declares AnnoUtils in the Telrarex.Entities namespace as a class with no members or state.
 */
using System . Runtime . InteropServices ;
using Autodesk . AutoCAD . DatabaseServices ;
using Autodesk . AutoCAD . ApplicationServices ;
using Autodesk . AutoCAD . EditorInput ;
using Autodesk . AutoCAD . Geometry ;
using Autodesk . AutoCAD . Runtime ;
namespace Telrarex.Entities {
	public class AnnoUtils {
	}
}
