/*
 * Stand-in for Windows' user32.dll and gdi32.dll, for running the widget under Mono on X.
 * Built as libuser32.so and libgdi32.so (one library under both names), it does the work of
 * the functions that the project's DllImports name on the X display, with libgdiplus bitmaps
 * as HBITMAPs (what Mono's Image.FromHbitmap takes).
 */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/keysym.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <unistd.h>

typedef void GpBitmap;
int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, void *scan0, GpBitmap **bitmap);
int GdipBitmapSetPixel(GpBitmap *bitmap, int x, int y, unsigned argb);
int GdipGetImageWidth(GpBitmap *image, unsigned *width);
int GdipGetImageHeight(GpBitmap *image, unsigned *height);
int GdipDisposeImage(GpBitmap *image);

#define WM_MOUSEMOVE 0x200
#define WM_LBUTTONDOWN 0x201
#define WM_LBUTTONUP 0x202
#define WM_NCLBUTTONDOWN 0xA1
#define WM_HOTKEY 0x312

typedef struct { int left, top, right, bottom; } RECT;
typedef struct { int x, y; unsigned mouseData, flags, time; uintptr_t extra; } MSLLHOOKSTRUCT;
typedef intptr_t (*HookProc)(int code, intptr_t wParam, MSLLHOOKSTRUCT *lParam);
/* A DC: the X drawable it reads from, or the bitmap selected into it */
typedef struct { Window drawable; GpBitmap *bitmap; } DC;
typedef struct { HookProc proc; volatile int active; } Hook;
typedef struct { Window hwnd; int id; unsigned mods, vk; KeyCode key; unsigned state; } HotKey;

static Display *display;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static HotKey hotkeys[64];
static int hotkeyCount, xerror;
static XErrorHandler previous;

/* Keeps this connection's errors; the others go to the handler that was there */
static int OnXError(Display *d, XErrorEvent *e)
{
	if (d != display)
		return previous ? previous(d, e) : 0;
	xerror = e->error_code;
	return 0;
}

/* The shared connection; the caller holds the lock */
static Display *X(void)
{
	if (!display) {
		display = XOpenDisplay(NULL);
		previous = XSetErrorHandler(OnXError);
	}
	return display;
}

static void Pointer(int *x, int *y, unsigned *buttons)
{
	Window root, child;
	int wx, wy;
	pthread_mutex_lock(&lock);
	XQueryPointer(X(), DefaultRootWindow(X()), &root, &child, x, y, &wx, &wy, buttons);
	pthread_mutex_unlock(&lock);
}

/* The child of the root that holds the window */
static Window TopLevel(Window w)
{
	Window root, parent, *children;
	unsigned count;
	while (w && XQueryTree(X(), w, &root, &parent, &children, &count)) {
		if (children) XFree(children);
		if (parent == root) break;
		w = parent;
	}
	return w;
}

/* Turns each press of a registered key into WM_HOTKEY posted to its window */
static void *WatchKeys(void *unused)
{
	Atom post = 0;
	for (;;) {
		pthread_mutex_lock(&lock);
		if (!post) post = XInternAtom(X(), "_SWF_PostMessageAtom", False);
		while (XPending(X())) {
			XEvent e;
			XNextEvent(X(), &e);
			for (int i = 0; e.type == KeyPress && i < hotkeyCount; i++) {
				HotKey *h = &hotkeys[i];
				if (h->key != e.xkey.keycode || (e.xkey.state & (ShiftMask | ControlMask | Mod1Mask | Mod4Mask)) != h->state) continue;
				XEvent m = { .xclient = { .type = ClientMessage, .window = h->hwnd, .message_type = post, .format = 32 } };
				m.xclient.data.l[0] = h->hwnd;
				m.xclient.data.l[1] = WM_HOTKEY;
				m.xclient.data.l[2] = h->id;
				m.xclient.data.l[3] = h->mods | h->vk << 16;
				XSendEvent(X(), h->hwnd, False, NoEventMask, &m);
			}
		}
		XFlush(X());
		pthread_mutex_unlock(&lock);
		usleep(10000);
	}
	return unused;
}

int RegisterHotKey(Window hwnd, int id, unsigned mods, unsigned vk)
{
	static pthread_t watcher;
	KeySym sym = vk >= 0x70 && vk <= 0x87 ? XK_F1 + vk - 0x70 : vk >= 'A' && vk <= 'Z' ? XK_a + vk - 'A' : vk;
	unsigned state = (mods & 1 ? Mod1Mask : 0) | (mods & 2 ? ControlMask : 0) | (mods & 4 ? ShiftMask : 0) | (mods & 8 ? Mod4Mask : 0);
	unsigned locks[] = { 0, LockMask, Mod2Mask, LockMask | Mod2Mask };
	pthread_mutex_lock(&lock);
	KeyCode key = XKeysymToKeycode(X(), sym);
	int ok = key && hotkeyCount < 64;
	for (int i = 0; ok && i < hotkeyCount; i++)
		ok = hotkeys[i].key != key || hotkeys[i].state != state;
	xerror = 0;
	for (int i = 0; ok && i < 4; i++)
		XGrabKey(X(), key, state | locks[i], DefaultRootWindow(X()), False, GrabModeAsync, GrabModeAsync);
	XSync(X(), False);
	ok = ok && !xerror;
	if (ok)
		hotkeys[hotkeyCount++] = (HotKey){ hwnd, id, mods, vk, key, state };
	if (ok && !watcher)
		pthread_create(&watcher, NULL, WatchKeys, NULL);
	pthread_mutex_unlock(&lock);
	return ok;
}

/* Follows the pointer and calls the hook's procedure until it is unhooked */
static void *FollowMouse(void *arg)
{
	Hook *hook = arg;
	int x, y, lastX, lastY;
	unsigned buttons, lastButtons;
	Pointer(&lastX, &lastY, &lastButtons);
	while (hook->active) {
		usleep(5000);
		Pointer(&x, &y, &buttons);
		MSLLHOOKSTRUCT s = { x, y };
		if (x != lastX || y != lastY)
			hook->proc(0, WM_MOUSEMOVE, &s);
		if (hook->active && (buttons ^ lastButtons) & Button1Mask)
			hook->proc(0, buttons & Button1Mask ? WM_LBUTTONDOWN : WM_LBUTTONUP, &s);
		lastX = x, lastY = y, lastButtons = buttons;
	}
	free(hook);
	return NULL;
}

void *SetWindowsHookEx(int type, HookProc proc, void *module, unsigned thread)
{
	pthread_t follower;
	Hook *hook = malloc(sizeof(Hook));
	*hook = (Hook){ proc, 1 };
	pthread_create(&follower, NULL, FollowMouse, hook);
	pthread_detach(follower);
	return hook;
}

int UnhookWindowsHookEx(Hook *hook) { hook->active = 0; return 1; }
intptr_t CallNextHookEx(void *hook, int code, intptr_t wParam, void *lParam) { return 0; }
int ReleaseCapture(void) { return 1; }

Window GetDesktopWindow(void)
{
	pthread_mutex_lock(&lock);
	Window root = DefaultRootWindow(X());
	pthread_mutex_unlock(&lock);
	return root;
}

Window GetForegroundWindow(void)
{
	Window focus, root;
	int revert, x, y;
	unsigned buttons;
	pthread_mutex_lock(&lock);
	XGetInputFocus(X(), &focus, &revert);
	if (focus == None || focus == PointerRoot)
		XQueryPointer(X(), DefaultRootWindow(X()), &root, &focus, &x, &y, &x, &y, &buttons);
	focus = TopLevel(focus);
	pthread_mutex_unlock(&lock);
	return focus;
}

int GetWindowRect(Window hwnd, RECT *rect)
{
	XWindowAttributes a;
	Window child;
	pthread_mutex_lock(&lock);
	int ok = XGetWindowAttributes(X(), hwnd, &a);
	if (ok) {
		XTranslateCoordinates(X(), hwnd, a.root, 0, 0, &rect->left, &rect->top, &child);
		rect->right = rect->left + a.width;
		rect->bottom = rect->top + a.height;
	}
	pthread_mutex_unlock(&lock);
	return ok;
}

/* WM_NCLBUTTONDOWN on the caption: moves the window with the pointer until the left button is up */
int SendMessage(Window hwnd, int msg, int wParam, int lParam)
{
	int x0, y0, x, y;
	unsigned buttons;
	XWindowAttributes a;
	if (msg != WM_NCLBUTTONDOWN)
		return 0;
	pthread_mutex_lock(&lock);
	Window top = TopLevel(hwnd);
	XGetWindowAttributes(X(), top, &a);
	pthread_mutex_unlock(&lock);
	for (Pointer(&x0, &y0, &buttons); buttons & Button1Mask; usleep(10000)) {
		Pointer(&x, &y, &buttons);
		pthread_mutex_lock(&lock);
		XMoveWindow(X(), top, a.x + x - x0, a.y + y - y0);
		XFlush(X());
		pthread_mutex_unlock(&lock);
	}
	return 0;
}

DC *GetWindowDC(Window hwnd)
{
	DC *dc = calloc(1, sizeof(DC));
	dc->drawable = hwnd;
	return dc;
}

int ReleaseDC(Window hwnd, DC *dc) { free(dc); return 1; }
DC *CreateCompatibleDC(DC *dc) { return calloc(1, sizeof(DC)); }
int DeleteDC(DC *dc) { free(dc); return 1; }
/* The only objects made here are bitmaps */
int DeleteObject(GpBitmap *bitmap) { return GdipDisposeImage(bitmap) == 0; }

GpBitmap *CreateCompatibleBitmap(DC *dc, int width, int height)
{
	GpBitmap *bitmap = NULL;
	GdipCreateBitmapFromScan0(width, height, 0, 0x26200A /* PixelFormat32bppARGB */, NULL, &bitmap);
	return bitmap;
}

void *SelectObject(DC *dc, GpBitmap *bitmap)
{
	GpBitmap *old = dc->bitmap;
	dc->bitmap = bitmap;
	return old;
}

/* SRCCOPY from the source's drawable into the destination's bitmap, clipped to both */
int BitBlt(DC *dest, int x, int y, int width, int height, DC *src, int xSrc, int ySrc, int rop)
{
	Window root;
	int sx, sy;
	unsigned sw, sh, border, depth, dw = 0, dh = 0;
	if (xSrc < 0) x -= xSrc, width += xSrc, xSrc = 0;
	if (ySrc < 0) y -= ySrc, height += ySrc, ySrc = 0;
	GdipGetImageWidth(dest->bitmap, &dw);
	GdipGetImageHeight(dest->bitmap, &dh);
	pthread_mutex_lock(&lock);
	XGetGeometry(X(), src->drawable, &root, &sx, &sy, &sw, &sh, &border, &depth);
	if (width > (int)sw - xSrc) width = sw - xSrc;
	if (width > (int)dw - x) width = dw - x;
	if (height > (int)sh - ySrc) height = sh - ySrc;
	if (height > (int)dh - y) height = dh - y;
	XImage *image = width > 0 && height > 0 ? XGetImage(X(), src->drawable, xSrc, ySrc, width, height, AllPlanes, ZPixmap) : NULL;
	pthread_mutex_unlock(&lock);
	if (!image)
		return 0;
	for (int row = 0; row < height; row++)
		for (int col = 0; col < width; col++)
			GdipBitmapSetPixel(dest->bitmap, x + col, y + row, 0xFF000000 | XGetPixel(image, col, row));
	XDestroyImage(image);
	return 1;
}
