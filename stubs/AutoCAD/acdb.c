/* Stand-in for the native AutoCAD (ObjectARX) functions that Telrarex calls: the host's heap, the open-state
   checks of an object, and the dimension association objects (AcDbDimAssoc, AcDbOsnapPointRef,
   AcDbFullSubentPath). Each entry point bears the name that the plug-in declares. The plug-in was built for
   32-bit AutoCAD and keeps native pointers in 32-bit fields, so this heap hands out addresses below 2 GiB and
   the objects below keep their pointers in 32 bits too. Layouts match stubs/AutoCAD/ObjectArx.cs. */
#define _GNU_SOURCE
#include <pthread.h>
#include <stdbool.h>
#include <stdint.h>
#include <string.h>
#include <sys/mman.h>

typedef int32_t ptr32;
#define PTR(v) ((void *)(intptr_t)(v))
#define PTR32(p) ((ptr32)(intptr_t)(p))

enum ErrorStatus { eOk, eNotApplicable, eInvalidIndex };

/* The heap: a region mapped below 2 GiB, handed out first-fit from the freed blocks, else from its top. */
#define HEAP_SIZE (64u << 20)
typedef struct Block { uint64_t size; struct Block *next; } Block;
static pthread_mutex_t heapLock = PTHREAD_MUTEX_INITIALIZER;
static char *region, *regionTop;
static Block *freeBlocks;

static char *mapLow(void)
{
	for (uintptr_t at = 0x10000000u; at + HEAP_SIZE <= 0x80000000u; at += 0x10000000u) {
		void *p = mmap((void *)at, HEAP_SIZE, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
		if (p == (void *)at)
			return p;
		if (p != MAP_FAILED)
			munmap(p, HEAP_SIZE);
	}
	return NULL;
}

void *new(uint32_t size)
{
	uint64_t need = ((uint64_t)size + 15) & ~(uint64_t)15;
	pthread_mutex_lock(&heapLock);
	Block **link = &freeBlocks, *block;
	while ((block = *link) && block->size < need)
		link = &block->next;
	if (block)
		*link = block->next;
	else {
		if (!region)
			region = regionTop = mapLow();
		if (region && regionTop + sizeof(Block) + need <= region + HEAP_SIZE) {
			block = (Block *)regionTop;
			block->size = need;
			regionTop += sizeof(Block) + need;
		}
	}
	pthread_mutex_unlock(&heapLock);
	return block ? block + 1 : NULL;
}

void delete(void *p)
{
	if (!p)
		return;
	Block *block = (Block *)p - 1;
	pthread_mutex_lock(&heapLock);
	block->next = freeBlocks;
	freeBlocks = block;
	pthread_mutex_unlock(&heapLock);
}

void *acHeapAlloc(void *heap, uint32_t size) { return new(size); }
void acHeapFree(void *heap, void *p) { delete(p); }

/* No drawing database here: every object counts as open for read and for write. */
void assertReadEnabled(void *object) {}
void assertWriteEnabled(void *object, bool autoUndo, bool recordModified) {}

typedef struct { ptr32 data; int32_t physicalLength, logicalLength, growLength; } IdArray; /* ids of 4 bytes */
typedef struct { int32_t type, index; } SubentId;
typedef struct { IdArray ids; SubentId subentId; } FullSubentPath;
typedef struct { double x, y, z; } Point3d;
typedef struct { int32_t osnapType; FullSubentPath path0; Point3d point; } OsnapPointRef;
typedef struct { int32_t dimId; ptr32 pointRefs[4]; ptr32 next; } DimAssoc;

FullSubentPath *AcDbFullSubentPathConstructor(FullSubentPath *path, const IdArray *ids, SubentId subentId)
{
	int32_t count = ids ? ids->logicalLength : 0;
	int32_t *data = count ? new(count * 4u) : NULL;
	if (data)
		memcpy(data, PTR(ids->data), count * 4u);
	path->ids = (IdArray){ PTR32(data), count, count, 0 };
	path->subentId = subentId;
	return path;
}

void AcDbFullSubentPathDestructor(FullSubentPath *path)
{
	delete(PTR(path->ids.data));
	memset(path, 0, sizeof *path);
}

/* The second path and the reference to copy serve intersection snaps, which nothing here makes. */
OsnapPointRef *AcDbOsnapPointRefConstructor(OsnapPointRef *ref, int32_t osnapType, const FullSubentPath *path0,
	const FullSubentPath *path1, const Point3d *point, const void *pointRef)
{
	ref->osnapType = osnapType;
	AcDbFullSubentPathConstructor(&ref->path0, path0 ? &path0->ids : NULL, path0 ? path0->subentId : (SubentId){ 0 });
	ref->point = point ? *point : (Point3d){ 0 };
	return ref;
}

int32_t osnapType(const OsnapPointRef *ref) { return ref->osnapType; }

Point3d *point(const OsnapPointRef *ref, Point3d *result)
{
	*result = ref->point;
	return result;
}

int getSubentPath0(const OsnapPointRef *ref, FullSubentPath *path)
{
	AcDbFullSubentPathConstructor(path, &ref->path0.ids, ref->path0.subentId);
	return eOk;
}

DimAssoc *AcDbDimAssocConstructor(DimAssoc *assoc)
{
	memset(assoc, 0, sizeof *assoc);
	return assoc;
}

void setDimObjId(DimAssoc *assoc, const int32_t *dimId) { assoc->dimId = *dimId; }

int setAt(DimAssoc *assoc, int index, OsnapPointRef *ref)
{
	if (index < 0 || index > 3)
		return eInvalidIndex;
	assoc->pointRefs[index] = PTR32(ref);
	return eOk;
}

void *getAt(const DimAssoc *assoc, int index) { return index < 0 || index > 3 ? NULL : PTR(assoc->pointRefs[index]); }

/* Posted associations: each dimension keeps one, found by the dimension's id. Posting another for the same
   dimension sets the point references that it holds into the kept one. */
static DimAssoc *posted;
static pthread_mutex_t postedLock = PTHREAD_MUTEX_INITIALIZER;

static DimAssoc *find(int32_t dimId)
{
	DimAssoc *assoc = posted;
	while (assoc && assoc->dimId != dimId)
		assoc = PTR(assoc->next);
	return assoc;
}

int post(DimAssoc *assoc)
{
	pthread_mutex_lock(&postedLock);
	DimAssoc *kept = find(assoc->dimId);
	if (!kept) {
		assoc->next = PTR32(posted);
		posted = assoc;
	} else {
		for (int i = 0; i < 4; i++) {
			OsnapPointRef *ref = PTR(assoc->pointRefs[i]), *old = PTR(kept->pointRefs[i]);
			if (!ref)
				continue;
			if (old) {
				AcDbFullSubentPathDestructor(&old->path0);
				delete(old);
			}
			kept->pointRefs[i] = PTR32(ref);
		}
		delete(assoc);
	}
	pthread_mutex_unlock(&postedLock);
	return eOk;
}

DimAssoc *dimAssocOf(int32_t dimId)
{
	pthread_mutex_lock(&postedLock);
	DimAssoc *assoc = find(dimId);
	pthread_mutex_unlock(&postedLock);
	return assoc;
}
