/*
 * Stand-in for user32.dll off Windows: the window calls of NativeMethods (WindowFromPoint,
 * GetWindowText, SetForegroundWindow, GetCursorPos, GetWindowRect) answered from the X server.
 * Under Mono an HWND is an X window id (Control.Handle), so other programs' windows are too.
 * Strings are UTF-8, as Mono marshals CharSet.Auto off Windows.
 */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>
#include <string.h>

typedef struct { int x; int y; } POINT;
typedef struct { int left; int top; int right; int bottom; } RECT;

static Display *dpy;
static int failed;

static Display *display(void)
{
    if (!dpy)
        dpy = XOpenDisplay(NULL);
    return dpy;
}

static int note_error(Display *d, XErrorEvent *e)
{
    (void)d; (void)e;
    failed = 1;
    return 0;
}

/* A window may go away between calls: its errors are noted here instead of ending the program. */
static XErrorHandler trap(void)
{
    failed = 0;
    return XSetErrorHandler(note_error);
}

static int untrap(XErrorHandler old)
{
    XSync(dpy, False);
    XSetErrorHandler(old);
    return !failed;
}

/* The deepest mapped window under the root point, or the root window itself. */
Window WindowFromPoint(POINT pt)
{
    if (!display())
        return 0;
    Window root = DefaultRootWindow(dpy), w = root, child;
    int x, y;
    XErrorHandler old = trap();
    while (XTranslateCoordinates(dpy, root, w, pt.x, pt.y, &x, &y, &child) && child != None)
        w = child;
    untrap(old);
    return w;
}

static int utf8_name(Window w, char *buf, int max)
{
    Atom type, utf8 = XInternAtom(dpy, "UTF8_STRING", False);
    int format, n = 0;
    unsigned long count, after;
    unsigned char *data = NULL;
    if (XGetWindowProperty(dpy, w, XInternAtom(dpy, "_NET_WM_NAME", False), 0, 1024, False, utf8,
                           &type, &format, &count, &after, &data) == Success && data && type == utf8) {
        for (; n < (int)count && n < max - 1; n++)
            buf[n] = data[n];
        /* do not cut a character in two */
        if (n < (int)count)
            while (n > 0 && (buf[n] & 0xC0) == 0x80)
                n--;
    } else {
        char *name = NULL;
        if (XFetchName(dpy, w, &name) && name) {
            /* WM_NAME is Latin-1 */
            for (unsigned char *p = (unsigned char *)name; *p; p++) {
                int len = *p < 0x80 ? 1 : 2;
                if (n + len > max - 1)
                    break;
                if (len == 1) {
                    buf[n++] = *p;
                } else {
                    buf[n++] = 0xC0 | (*p >> 6);
                    buf[n++] = 0x80 | (*p & 0x3F);
                }
            }
            XFree(name);
        }
    }
    if (data)
        XFree(data);
    buf[n] = 0;
    return n;
}

/* The window's name; X names top-level windows only, so an unnamed window gives its nearest named ancestor's. */
int GetWindowText(Window w, char *buf, int max)
{
    if (max <= 0)
        return 0;
    buf[0] = 0;
    if (!display())
        return 0;
    int n = 0;
    XErrorHandler old = trap();
    while (w) {
        Window root, parent, *children = NULL;
        unsigned int count;
        if ((n = utf8_name(w, buf, max)) > 0 || failed)
            break;
        if (!XQueryTree(dpy, w, &root, &parent, &children, &count))
            break;
        if (children)
            XFree(children);
        w = parent == root ? 0 : parent;
    }
    if (!untrap(old)) {
        buf[0] = 0;
        n = 0;
    }
    return n;
}

/* Raises the window's top-level window (a child of the root) and gives it the keyboard focus. */
int SetForegroundWindow(Window w)
{
    if (!display() || !w)
        return 0;
    XErrorHandler old = trap();
    for (;;) {
        Window root, parent, *children = NULL;
        unsigned int count;
        if (!XQueryTree(dpy, w, &root, &parent, &children, &count))
            break;
        if (children)
            XFree(children);
        if (parent == root || parent == None)
            break;
        w = parent;
    }
    XRaiseWindow(dpy, w);
    XSetInputFocus(dpy, w, RevertToParent, CurrentTime);
    return untrap(old);
}

int GetCursorPos(POINT *pt)
{
    Window root, child;
    int x, y;
    unsigned int mask;
    if (!display())
        return 0;
    if (!XQueryPointer(dpy, DefaultRootWindow(dpy), &root, &child, &pt->x, &pt->y, &x, &y, &mask))
        return 0;
    return 1;
}

/* The window's outer rectangle, border included, in root coordinates. */
int GetWindowRect(Window w, RECT *rect)
{
    XWindowAttributes a;
    Window child;
    int x, y;
    if (!display() || !w)
        return 0;
    XErrorHandler old = trap();
    int ok = XGetWindowAttributes(dpy, w, &a)
             && XTranslateCoordinates(dpy, w, DefaultRootWindow(dpy), 0, 0, &x, &y, &child);
    if (!untrap(old) || !ok)
        return 0;
    rect->left = x - a.border_width;
    rect->top = y - a.border_width;
    rect->right = x + a.width + a.border_width;
    rect->bottom = y + a.height + a.border_width;
    return 1;
}
