/*
 * Stand-in for user32.dll (Windows) under Mono, whose windows are X11 ones that this library
 * can't see. Mouse capture is remembered, the desktop has a fixed handle, a window's rectangle is
 * unknown (FALSE, as for a window that isn't there), and a device context is a token that the
 * gdi32 stand-in takes as a blank screen. SendMessage hands the message to the receiver that was
 * registered for the window with StubRegisterWindow, as the window itself would, and returns 0 as
 * for a missing window when none is registered.
 */
#include <stdint.h>
#include <string.h>

typedef intptr_t (*WindowProc)(void *hwnd, int msg, void *wParam, void *lParam);

#define MAX_WINDOWS 16
#define DESKTOP_WINDOW ((void *)0x10010)
#define SCREEN_DC ((void *)0x5C2EE0)

static void *capture = NULL;
static struct { void *hwnd; WindowProc proc; } windows[MAX_WINDOWS];

void *SetCapture(void *hwnd)
{
    void *previous = capture;
    capture = hwnd;
    return previous;
}

int ReleaseCapture(void)
{
    capture = NULL;
    return 1;
}

int GetWindowRect(void *hwnd, int32_t rect[4])
{
    memset(rect, 0, 4 * sizeof(int32_t));
    return 0;
}

void *GetDesktopWindow(void)
{
    return DESKTOP_WINDOW;
}

void *GetDC(void *hwnd)
{
    return SCREEN_DC;
}

int ReleaseDC(void *hwnd, void *hdc)
{
    return hdc == SCREEN_DC;
}

/* Registers proc as the receiver of hwnd's messages; a null proc removes it. */
int StubRegisterWindow(void *hwnd, WindowProc proc)
{
    for (int i = 0; i < MAX_WINDOWS; i++)
        if (windows[i].hwnd == hwnd) { windows[i].proc = proc; if (!proc) windows[i].hwnd = NULL; return 1; }
    for (int i = 0; proc && i < MAX_WINDOWS; i++)
        if (!windows[i].hwnd) { windows[i].hwnd = hwnd; windows[i].proc = proc; return 1; }
    return 0;
}

int SendMessage(void *hwnd, int msg, void *wParam, void *lParam)
{
    for (int i = 0; i < MAX_WINDOWS; i++)
        if (windows[i].hwnd && windows[i].hwnd == hwnd) return (int)windows[i].proc(hwnd, msg, wParam, lParam);
    return 0;
}
