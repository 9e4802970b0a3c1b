// Stand-in for the ObjectARX native types that Telrarex uses as pointer and value types. The layouts of those
// that the plug-in allocates or reads are the ones of stubs/AutoCAD/acdb.c, which keeps pointers in 32 bits, as
// 32-bit AutoCAD does; the others are only pointed to.
using System . Runtime . InteropServices ;
namespace Acad {
	public enum ErrorStatus {
		eOk , eNotApplicable , eInvalidIndex
	}
}
namespace AcDb {
	public enum FilerType {
		kFileFiler , kCopyFiler
	}
	public enum OpenMode {
	}
	public enum Planarity {
	}
}
namespace AcRx {
	public enum AppRetCode {
		kRetOK
	}
}

public struct AcGePoint3d {
	public double x , y , z ;
}
public struct AcGeVector3d {
	public double x , y , z ;
}
public struct AcDbObjectId {
	public int m_id ;
}
public struct AcDbSubentId {
	public int type , index ;
}
public struct AcDbFullSubentPath {
	public int ids , physicalLength , logicalLength , growLength ;
	public AcDbSubentId subentId ;
}
public struct AcDbPointRef {
	public enum OsnapType {
		OsNone = 0 , OsEnd = 1 , OsMidpoint = 2 , OsCenter = 3 , OsNode = 4 , OsQuadrant = 5 , OsIntersection = 6 ,
		OsInsertion = 7 , OsPerpendicular = 8 , OsTangent = 9 , OsNearest = 10 , OsAppIntersection = 11 , OsStart = 13
	}
}
[ StructLayout ( LayoutKind . Sequential , Size = 56 ) ]
public struct AcDbOsnapPointRef {
}
[ StructLayout ( LayoutKind . Sequential , Size = 24 ) ]
public struct AcDbDimAssoc {
}
public struct AcGiDrawable {
	public enum DrawableType {
		kGeometry
	}
}
public struct AcRxObject { }
public struct AcRxClass { }
public struct AcRxDictionary { }
public struct AcRxDbxApp { }
public struct AcMgObjectFactoryBase { }
public struct AcString { }
public struct AcDbObject { }
public struct AcDbEntity { }
public struct AcDbDatabase { }
public struct AcDbHandle { }
public struct AcDbDwgFiler { }
public struct AcDbDxfFiler { }
public struct AcGePoint2d { }
public struct AcGeVector2d { }
public struct AcGeScale3d { }
public struct AcGePlane { }
public struct AcGiWorldDraw { }
public struct AcGiViewportDraw { }
public struct AcGiDrawableTraits { }
public struct ads_binary { }
