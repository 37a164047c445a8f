/* Stands in for the part of Windows' shell32.dll that the Send To menu uses, on Linux:
   SHGetDesktopFolder, SHGetMalloc, SHGetSpecialFolderLocation (CSIDL_SENDTO only) and
   SHGetFileInfoA (small or large icon of an item ID list), with the shell objects they hand out
   (IShellFolder, IEnumIDList, IDropTarget, IDataObject, IMalloc) as vtable-first blocks.

   The desktop folder is the file system root, so an absolute item ID list holds one item per
   path component (the name and its NUL) and the desktop parses absolute paths. The Send To folder
   is the directory named by the environment variable SENDTO_DIR, else $HOME/.sendto; its entries
   are its files and folders. An entry's drop target takes the CF_HDROP file list of the dropped
   data object: a folder entry gets a copy of each file, an executable entry is started with each
   file's path as its argument. Icons are GDI+ bitmaps made through libgdiplus, which is what an
   HICON is under Mono: a plain folder or page picture. Text is UTF-8 where Windows has ANSI. */
#include <dirent.h>
#include <dlfcn.h>
#include <fcntl.h>
#include <limits.h>
#include <malloc.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <unistd.h>

typedef int32_t HRESULT;
#define S_OK 0
#define S_FALSE 1
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_FAIL ((HRESULT)0x80004005)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)
#define E_INVALIDARG ((HRESULT)0x80070057)
#define E_FILE_NOT_FOUND ((HRESULT)0x80070002)
#define DV_E_FORMATETC ((HRESULT)0x80040064)

#define CSIDL_SENDTO 9
#define SHCONTF_FOLDERS 0x20
#define SHCONTF_NONFOLDERS 0x40
#define SHCONTF_INCLUDEHIDDEN 0x80
#define SHGDN_FORPARSING 0x8000
#define SHGFI_SMALLICON 0x1
#define SHGFI_PIDL 0x8
#define SHGFI_ICON 0x100
#define STRRET_WSTR 0
#define CF_HDROP 15
#define TYMED_HGLOBAL 1
#define DROPEFFECT_NONE 0
#define DROPEFFECT_COPY 1

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
static const GUID IID_IUnknown = {0x00000000, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IShellFolder = {0x000214E6, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IEnumIDList = {0x000214F2, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IDropTarget = {0x00000122, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IDataObject = {0x0000010E, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};

typedef struct { unsigned uType; union { uint16_t *pOleStr; unsigned uOffset; char cStr[260]; }; } STRRET;
typedef struct { void *hIcon; int iIcon; unsigned dwAttributes; char szDisplayName[260]; char szTypeName[80]; } SHFILEINFOA;
typedef struct { uint16_t cfFormat; void *ptd; unsigned dwAspect; int lindex; unsigned tymed; } FORMATETC;
typedef struct { unsigned tymed; void *hGlobal; void *pUnkForRelease; } STGMEDIUM;
typedef struct { unsigned pFiles; int x, y; int fNC; int fWide; } DROPFILES;
typedef struct { int x, y; } POINTL;

/* Every shell object of this stand-in: its vtable, reference count, interface, and the file
   system path it stands for; an enumerator also keeps its directory listing. */
typedef struct {
    void **vtbl;
    int refs;
    const GUID *iid;
    char *path;
    struct dirent **names;
    int count, next;
    unsigned flags;
} Obj;

static HRESULT NotImpl(void) { return E_NOTIMPL; }

static Obj *NewObj(void **vtbl, const GUID *iid, const char *path)
{
    Obj *o = calloc(1, sizeof(Obj));
    if (o == NULL || (o->path = strdup(path)) == NULL) {
        free(o);
        return NULL;
    }
    o->vtbl = vtbl;
    o->refs = 1;
    o->iid = iid;
    return o;
}

static HRESULT QueryInterface(Obj *o, const GUID *riid, void **ppv)
{
    if (memcmp(riid, &IID_IUnknown, sizeof(GUID)) && memcmp(riid, o->iid, sizeof(GUID))) {
        *ppv = NULL;
        return E_NOINTERFACE;
    }
    o->refs++;
    *ppv = o;
    return S_OK;
}

static unsigned AddRef(Obj *o) { return ++o->refs; }

static unsigned Release(Obj *o)
{
    int i;
    if (--o->refs > 0)
        return o->refs;
    for (i = 0; i < o->count; i++)
        free(o->names[i]);
    free(o->names);
    free(o->path);
    free(o);
    return 0;
}

/* ---- text: UTF-16 from and to UTF-8 ---- */

static char *Utf8FromWide(const uint16_t *w)
{
    size_t n = 0, i;
    char *s;
    while (w[n])
        n++;
    if ((s = malloc(n * 3 + 1)) == NULL)
        return NULL;
    for (i = 0, n = 0; w[i]; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        else if (c >= 0xD800 && c < 0xE000)
            c = 0xFFFD;
        if (c < 0x80) s[n++] = c;
        else if (c < 0x800) { s[n++] = 0xC0 | c >> 6; s[n++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { s[n++] = 0xE0 | c >> 12; s[n++] = 0x80 | (c >> 6 & 0x3F); s[n++] = 0x80 | (c & 0x3F); }
        else { s[n++] = 0xF0 | c >> 18; s[n++] = 0x80 | (c >> 12 & 0x3F); s[n++] = 0x80 | (c >> 6 & 0x3F); s[n++] = 0x80 | (c & 0x3F); }
    }
    s[n] = 0;
    return s;
}

static uint16_t *WideFromUtf8(const char *s)
{
    const unsigned char *p = (const unsigned char *)s;
    uint16_t *w = malloc((strlen(s) + 1) * sizeof(uint16_t)), *q = w;
    if (w == NULL)
        return NULL;
    while (*p) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        c &= more == 3 ? 0x07 : more == 2 ? 0x0F : more == 1 ? 0x1F : 0x7F;
        for (; more > 0 && (*p & 0xC0) == 0x80; more--)
            c = c << 6 | (*p++ & 0x3F);
        if (more > 0)
            c = 0xFFFD;
        if (c >= 0x10000) {
            *q++ = 0xD800 + ((c - 0x10000) >> 10);
            *q++ = 0xDC00 + ((c - 0x10000) & 0x3FF);
        } else
            *q++ = c;
    }
    *q = 0;
    return w;
}

/* ---- item ID lists: one item per path component ---- */

static size_t PidlSize(const unsigned char *pidl)
{
    size_t n = 0;
    while (*(const uint16_t *)(pidl + n))
        n += *(const uint16_t *)(pidl + n);
    return n + 2;
}

/* The path of pidl below the folder at base. */
static char *PathFromPidl(const char *base, const unsigned char *pidl)
{
    char *s = malloc(strlen(base) + PidlSize(pidl) + 1);
    size_t n = strlen(base);
    uint16_t cb;
    if (s == NULL)
        return NULL;
    memcpy(s, base, n + 1);
    for (; (cb = *(const uint16_t *)pidl) != 0; pidl += cb) {
        if (n == 0 || s[n - 1] != '/')
            s[n++] = '/';
        memcpy(s + n, pidl + 2, cb - 2); /* the name with its NUL */
        n = strlen(s);
    }
    return s;
}

/* The item ID list of a relative path: "." is skipped and ".." drops the item before it. */
static unsigned char *PidlFromPath(const char *path)
{
    unsigned char *pidl = malloc(strlen(path) * 2 + 4);
    size_t n = 0, prev, i;
    const char *p = path;
    if (pidl == NULL)
        return NULL;
    while (*p) {
        size_t len = strcspn(p, "/");
        if (len == 2 && p[0] == '.' && p[1] == '.') {
            for (prev = i = 0; i < n; i += *(uint16_t *)(pidl + i))
                prev = i;
            n = prev;
        } else if (len > 0 && !(len == 1 && p[0] == '.')) {
            *(uint16_t *)(pidl + n) = (uint16_t)(len + 3);
            memcpy(pidl + n + 2, p, len);
            pidl[n + 2 + len] = 0;
            n += len + 3;
        }
        p += len + (p[len] == '/');
    }
    *(uint16_t *)(pidl + n) = 0;
    return pidl;
}

/* dir/name, without doubling the root's slash. */
static char *Join(const char *dir, const char *name)
{
    char *s = malloc(strlen(dir) + strlen(name) + 2);
    if (s != NULL)
        sprintf(s, "%s%s%s", dir, dir[0] && dir[strlen(dir) - 1] == '/' ? "" : "/", name);
    return s;
}

static int IsFolder(const char *path)
{
    struct stat st;
    return stat(path, &st) == 0 && S_ISDIR(st.st_mode);
}

/* ---- IMalloc: the C heap ---- */

static void *Malloc_Alloc(void *self, size_t cb) { (void)self; return malloc(cb); }
static void *Malloc_Realloc(void *self, void *pv, size_t cb) { (void)self; return realloc(pv, cb); }
static void Malloc_Free(void *self, void *pv) { (void)self; free(pv); }
static size_t Malloc_GetSize(void *self, void *pv) { (void)self; return malloc_usable_size(pv); }
static int Malloc_DidAlloc(void *self, void *pv) { (void)self; (void)pv; return -1; /* cannot tell */ }
static void Malloc_HeapMinimize(void *self) { (void)self; malloc_trim(0); }
static unsigned Malloc_AddRef(void *self) { (void)self; return 1; }

static HRESULT Malloc_QueryInterface(void *self, const GUID *riid, void **ppv)
{
    static const GUID IID_IMalloc = {0x00000002, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
    *ppv = memcmp(riid, &IID_IUnknown, sizeof(GUID)) && memcmp(riid, &IID_IMalloc, sizeof(GUID)) ? NULL : self;
    return *ppv ? S_OK : E_NOINTERFACE;
}

static void *MallocVtbl[] = {Malloc_QueryInterface, Malloc_AddRef, Malloc_AddRef, Malloc_Alloc, Malloc_Realloc,
                             Malloc_Free, Malloc_GetSize, Malloc_DidAlloc, Malloc_HeapMinimize};
static struct { void **vtbl; } TheMalloc = {MallocVtbl};

/* ---- IEnumIDList over a directory listing ---- */

static HRESULT Enum_Next(Obj *o, unsigned celt, unsigned char **rgelt, unsigned *pceltFetched)
{
    unsigned fetched = 0;
    while (fetched < celt && o->next < o->count) {
        const char *name = o->names[o->next++]->d_name;
        char *full;
        int folder;
        if (strcmp(name, ".") == 0 || strcmp(name, "..") == 0 || (name[0] == '.' && !(o->flags & SHCONTF_INCLUDEHIDDEN)))
            continue;
        if ((full = Join(o->path, name)) == NULL)
            return E_OUTOFMEMORY;
        folder = IsFolder(full);
        free(full);
        if (!(o->flags & (folder ? SHCONTF_FOLDERS : SHCONTF_NONFOLDERS)))
            continue;
        if ((rgelt[fetched] = PidlFromPath(name)) == NULL)
            return E_OUTOFMEMORY;
        fetched++;
    }
    if (pceltFetched)
        *pceltFetched = fetched;
    return fetched == celt ? S_OK : S_FALSE;
}

static HRESULT Enum_Reset(Obj *o) { o->next = 0; return S_OK; }

static void *EnumVtbl[] = {QueryInterface, AddRef, Release, Enum_Next, NotImpl, Enum_Reset, NotImpl};

/* ---- IDropTarget of a folder or an executable ---- */

static unsigned AcceptedEffect(const char *path)
{
    struct stat st;
    if (stat(path, &st) != 0)
        return DROPEFFECT_NONE;
    return S_ISDIR(st.st_mode) || (S_ISREG(st.st_mode) && access(path, X_OK) == 0) ? DROPEFFECT_COPY : DROPEFFECT_NONE;
}

static HRESULT Target_DragEnter(Obj *o, void *pDataObj, unsigned keys, POINTL pt, unsigned *pdwEffect)
{
    (void)pDataObj; (void)keys; (void)pt;
    *pdwEffect &= AcceptedEffect(o->path);
    return S_OK;
}

static HRESULT Target_DragOver(Obj *o, unsigned keys, POINTL pt, unsigned *pdwEffect)
{
    (void)keys; (void)pt;
    *pdwEffect &= AcceptedEffect(o->path);
    return S_OK;
}

static HRESULT Target_DragLeave(Obj *o) { (void)o; return S_OK; }

static int CopyInto(const char *file, const char *folder)
{
    const char *base = strrchr(file, '/') ? strrchr(file, '/') + 1 : file;
    char *dest = Join(folder, base), buf[65536];
    int in, out = -1, ok = 0;
    ssize_t n;
    if (dest == NULL)
        return 0;
    if ((in = open(file, O_RDONLY)) >= 0 && (out = open(dest, O_WRONLY | O_CREAT | O_TRUNC, 0666)) >= 0) {
        while ((n = read(in, buf, sizeof buf)) > 0 && write(out, buf, n) == n)
            ;
        ok = n == 0;
    }
    if (in >= 0)
        close(in);
    if (out >= 0)
        close(out);
    free(dest);
    return ok;
}

/* Starts program with file as its argument and does not wait for it; the middle child exits at
   once so that the program is nobody's child to reap. */
static int Run(const char *program, const char *file)
{
    pid_t pid = fork();
    if (pid == 0) {
        if (fork() == 0) {
            execl(program, program, file, (char *)NULL);
            _exit(127);
        }
        _exit(0);
    }
    if (pid > 0)
        waitpid(pid, NULL, 0);
    return pid > 0;
}

static HRESULT Target_Drop(Obj *o, void **pDataObj, unsigned keys, POINTL pt, unsigned *pdwEffect)
{
    FORMATETC fmt = {CF_HDROP, NULL, 1 /* DVASPECT_CONTENT */, -1, TYMED_HGLOBAL};
    STGMEDIUM medium;
    HRESULT hr;
    const char *file;
    int folder = IsFolder(o->path), ok = 1;
    Target_DragOver(o, keys, pt, pdwEffect);
    if (*pdwEffect == DROPEFFECT_NONE)
        return S_OK;
    hr = ((HRESULT(*)(void *, FORMATETC *, STGMEDIUM *))(*(void ***)pDataObj)[3])(pDataObj, &fmt, &medium);
    if (hr < 0)
        return hr;
    if (((DROPFILES *)medium.hGlobal)->fWide)
        hr = DV_E_FORMATETC; /* only the ANSI list is read here */
    else
        for (file = (char *)medium.hGlobal + ((DROPFILES *)medium.hGlobal)->pFiles; *file; file += strlen(file) + 1)
            ok &= folder ? CopyInto(file, o->path) : Run(o->path, file);
    if (medium.pUnkForRelease) /* ReleaseStgMedium */
        ((unsigned (*)(void *))(*(void ***)medium.pUnkForRelease)[2])(medium.pUnkForRelease);
    else
        free(medium.hGlobal); /* an HGLOBAL is a C heap block here */
    if (!ok)
        *pdwEffect = DROPEFFECT_NONE;
    return hr < 0 ? hr : ok ? S_OK : E_FAIL;
}

static void *TargetVtbl[] = {QueryInterface, AddRef, Release, Target_DragEnter, Target_DragOver,
                             Target_DragLeave, Target_Drop};

/* ---- IDataObject of one file: CF_HDROP in an HGLOBAL ---- */

static HRESULT Data_QueryGetData(Obj *o, const FORMATETC *fmt)
{
    (void)o;
    return fmt->cfFormat == CF_HDROP && (fmt->tymed & TYMED_HGLOBAL) ? S_OK : DV_E_FORMATETC;
}

static HRESULT Data_GetData(Obj *o, const FORMATETC *fmt, STGMEDIUM *medium)
{
    size_t n = strlen(o->path);
    DROPFILES *df;
    if (Data_QueryGetData(o, fmt) != S_OK)
        return DV_E_FORMATETC;
    if ((df = calloc(1, sizeof(DROPFILES) + n + 2)) == NULL)
        return E_OUTOFMEMORY;
    df->pFiles = sizeof(DROPFILES);
    memcpy((char *)(df + 1), o->path, n); /* the list ends with an empty name */
    medium->tymed = TYMED_HGLOBAL;
    medium->hGlobal = df;
    medium->pUnkForRelease = NULL;
    return S_OK;
}

static void *DataVtbl[] = {QueryInterface, AddRef, Release, Data_GetData, NotImpl, Data_QueryGetData,
                           NotImpl, NotImpl, NotImpl, NotImpl, NotImpl, NotImpl};

/* ---- IShellFolder of a directory ---- */

static void *FolderVtbl[13];

static HRESULT Folder_ParseDisplayName(Obj *o, void *hwnd, void *pbc, const uint16_t *name, unsigned *pchEaten,
                                       unsigned char **ppidl, unsigned *pdwAttributes)
{
    char *path = Utf8FromWide(name), *full;
    HRESULT hr = S_OK;
    (void)hwnd; (void)pbc; (void)pdwAttributes;
    *ppidl = NULL;
    if (path == NULL)
        return E_OUTOFMEMORY;
    if (path[0] == '/' && strcmp(o->path, "/") != 0) { /* only the desktop parses absolute paths */
        free(path);
        return E_INVALIDARG;
    }
    full = path[0] == '/' ? strdup(path) : Join(o->path, path);
    if (full == NULL || access(full, F_OK) != 0)
        hr = full == NULL ? E_OUTOFMEMORY : E_FILE_NOT_FOUND;
    else if ((*ppidl = PidlFromPath(path)) == NULL)
        hr = E_OUTOFMEMORY;
    if (pchEaten && hr == S_OK)
        for (*pchEaten = 0; name[*pchEaten]; ++*pchEaten)
            ;
    free(full);
    free(path);
    return hr;
}

static HRESULT Folder_EnumObjects(Obj *o, void *hwnd, unsigned flags, Obj **ppenum)
{
    Obj *e = NewObj(EnumVtbl, &IID_IEnumIDList, o->path);
    (void)hwnd;
    *ppenum = NULL;
    if (e == NULL)
        return E_OUTOFMEMORY;
    if ((e->count = scandir(o->path, &e->names, NULL, alphasort)) < 0) {
        e->count = 0;
        Release(e);
        return E_FAIL;
    }
    e->flags = flags;
    *ppenum = e;
    return S_OK;
}

static HRESULT Folder_BindToObject(Obj *o, const unsigned char *pidl, void *pbc, const GUID *riid, void **ppv)
{
    char *path;
    (void)pbc;
    *ppv = NULL;
    if (memcmp(riid, &IID_IShellFolder, sizeof(GUID)))
        return E_NOINTERFACE;
    if ((path = PathFromPidl(o->path, pidl)) == NULL)
        return E_OUTOFMEMORY;
    if (IsFolder(path))
        *ppv = NewObj(FolderVtbl, &IID_IShellFolder, path);
    free(path);
    return *ppv ? S_OK : E_FAIL;
}

static HRESULT Folder_GetUIObjectOf(Obj *o, void *hwnd, unsigned cidl, const unsigned char **apidl,
                                    const GUID *riid, unsigned *rgfReserved, void **ppv)
{
    char *path;
    (void)hwnd; (void)rgfReserved;
    *ppv = NULL;
    if (cidl != 1)
        return E_INVALIDARG;
    if (memcmp(riid, &IID_IDropTarget, sizeof(GUID)) && memcmp(riid, &IID_IDataObject, sizeof(GUID)))
        return E_NOINTERFACE;
    if ((path = PathFromPidl(o->path, apidl[0])) == NULL)
        return E_OUTOFMEMORY;
    if (access(path, F_OK) == 0)
        *ppv = memcmp(riid, &IID_IDropTarget, sizeof(GUID)) == 0 ? NewObj(TargetVtbl, &IID_IDropTarget, path)
                                                                 : NewObj(DataVtbl, &IID_IDataObject, path);
    free(path);
    return *ppv ? S_OK : E_FAIL;
}

static HRESULT Folder_GetDisplayNameOf(Obj *o, const unsigned char *pidl, unsigned flags, STRRET *pName)
{
    char *path = PathFromPidl(o->path, pidl);
    const char *name;
    if (path == NULL)
        return E_OUTOFMEMORY;
    name = (flags & SHGDN_FORPARSING) || strcmp(path, "/") == 0 ? path : strrchr(path, '/') + 1;
    pName->uType = STRRET_WSTR;
    pName->pOleStr = WideFromUtf8(name); /* the caller frees it through IMalloc */
    free(path);
    return pName->pOleStr ? S_OK : E_OUTOFMEMORY;
}

static void *FolderVtbl[13] = {QueryInterface, AddRef, Release, Folder_ParseDisplayName, Folder_EnumObjects,
                               Folder_BindToObject, NotImpl, NotImpl, NotImpl, NotImpl, Folder_GetUIObjectOf,
                               Folder_GetDisplayNameOf, NotImpl};

/* ---- exports ---- */

HRESULT SHGetDesktopFolder(void **ppshf)
{
    return (*ppshf = NewObj(FolderVtbl, &IID_IShellFolder, "/")) ? S_OK : E_OUTOFMEMORY;
}

HRESULT SHGetMalloc(void **ppMalloc)
{
    *ppMalloc = &TheMalloc;
    return S_OK;
}

HRESULT SHGetSpecialFolderLocation(void *hwnd, int csidl, unsigned char **ppidl)
{
    const char *dir = getenv("SENDTO_DIR"), *home = getenv("HOME");
    char path[PATH_MAX], real[PATH_MAX];
    (void)hwnd;
    *ppidl = NULL;
    if (csidl != CSIDL_SENDTO)
        return E_INVALIDARG;
    if (dir == NULL || *dir == 0) {
        if (home == NULL)
            return E_FAIL;
        snprintf(path, sizeof path, "%s/.sendto", home);
        dir = path;
    }
    if (realpath(dir, real) == NULL || !IsFolder(real))
        return E_FILE_NOT_FOUND;
    return (*ppidl = PidlFromPath(real)) ? S_OK : E_OUTOFMEMORY;
}

/* A size x size picture of a folder or a page, as libgdiplus's HICON (a GDI+ bitmap). */
static void *MakeIcon(int size, int folder)
{
    void *lib = dlopen("libgdiplus.so.0", RTLD_NOW), *bmp = NULL, *icon = NULL;
    int (*create)(int, int, int, int, void *, void **);
    int (*setPixel)(void *, int, int, uint32_t);
    int (*toIcon)(void *, void **);
    int (*dispose)(void *);
    int x, y;
    if (lib == NULL)
        return NULL;
    create = (int (*)(int, int, int, int, void *, void **))dlsym(lib, "GdipCreateBitmapFromScan0");
    setPixel = (int (*)(void *, int, int, uint32_t))dlsym(lib, "GdipBitmapSetPixel");
    toIcon = (int (*)(void *, void **))dlsym(lib, "GdipCreateHICONFromBitmap");
    dispose = (int (*)(void *))dlsym(lib, "GdipDisposeImage");
    if (create && setPixel && toIcon && dispose && create(size, size, 0, 0x26200A /* 32bppARGB */, NULL, &bmp) == 0) {
        for (y = 0; y < size; y++)
            for (x = 0; x < size; x++) {
                int u = x * 16 / size, v = y * 16 / size;
                uint32_t c = 0;
                if (folder && ((v >= 4 && v <= 13 && u >= 1 && u <= 14) || (v == 3 && u >= 1 && u <= 6)))
                    c = (v == 3 || v == 13 || u == 1 || u == 14) ? 0xFF9C7A1C : 0xFFF0C850;
                else if (!folder && v >= 1 && v <= 14 && u >= 3 && u <= 12)
                    c = (v == 1 || v == 14 || u == 3 || u == 12) ? 0xFF606060 : 0xFFFFFFFF;
                setPixel(bmp, x, y, c);
            }
        if (toIcon(bmp, &icon) != 0)
            icon = NULL;
        dispose(bmp);
    }
    dlclose(lib);
    return icon;
}

unsigned SHGetFileInfoA(const char *pszPath, unsigned attributes, SHFILEINFOA *psfi, unsigned cbFileInfo, unsigned flags)
{
    char *path;
    struct stat st;
    unsigned ok;
    (void)attributes;
    if ((flags & ~(SHGFI_ICON | SHGFI_SMALLICON | SHGFI_PIDL)) || psfi == NULL || cbFileInfo < sizeof(SHFILEINFOA))
        return 0; /* nothing but icons is offered here */
    path = flags & SHGFI_PIDL ? PathFromPidl("/", (const unsigned char *)pszPath) : strdup(pszPath);
    ok = path != NULL && stat(path, &st) == 0;
    memset(psfi, 0, sizeof(SHFILEINFOA));
    if (ok && (flags & SHGFI_ICON))
        ok = (psfi->hIcon = MakeIcon(flags & SHGFI_SMALLICON ? 16 : 32, S_ISDIR(st.st_mode))) != NULL;
    free(path);
    return ok;
}
