/*
 * Stands for Windows' user32 GetDC/ReleaseDC and gdi32 GetDeviceCaps, which DpiHelper
 * (src/DpiHelper.cs) calls through P/Invoke. Mono has neither (it maps gdi32 to libgdiplus,
 * which lacks GetDeviceCaps); stubs/app.config maps these three entry points to this library,
 * which the project file builds with gcc. The screen's device context is the X display, and
 * GetDeviceCaps answers from its default screen, for the indexes DpiHelper asks.
 */
#include <stdint.h>
#include <stdlib.h>
#include <X11/Xlib.h>

enum { HORZRES = 8, VERTRES = 10, LOGPIXELSX = 88, LOGPIXELSY = 90, DESKTOPVERTRES = 117, DESKTOPHORZRES = 118 };

/* One connection to the display, opened at the first GetDC and kept for the process. */
static Display *screen_dc;

void *GetDC(void *hwnd)
{
    if (screen_dc == NULL)
        screen_dc = XOpenDisplay(NULL);
    return screen_dc;
}

intptr_t ReleaseDC(void *hwnd, void *hdc)
{
    return hdc != NULL && hdc == screen_dc;
}

/* The logical pixels per inch: the desktop's Xft.dpi setting when there is one (the X
 * counterpart of Windows' display scaling), else 96, as libgdiplus also reckons it. */
static int logical_dpi(Display *display)
{
    const char *value = XGetDefault(display, "Xft", "dpi");
    int dpi = value ? (int)(atof(value) + 0.5) : 0;
    return dpi > 0 ? dpi : 96;
}

int GetDeviceCaps(void *hdc, int index)
{
    Display *display = (Display *)hdc;
    if (display == NULL)
        return 0;
    int screen = DefaultScreen(display);
    switch (index)
    {
    /* X does not scale what an application sees, so the physical desktop size is the same. */
    case HORZRES:
    case DESKTOPHORZRES:
        return DisplayWidth(display, screen);
    case VERTRES:
    case DESKTOPVERTRES:
        return DisplayHeight(display, screen);
    case LOGPIXELSX:
    case LOGPIXELSY:
        return logical_dpi(display);
    }
    return 0;
}
