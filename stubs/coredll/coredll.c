/* Stand-in for coredll.dll, the handheld's WinCE system library, which is not here.
   It models one window, the taskbar "HHTaskBar", with the calls the library makes
   (FindWindow, ShowWindow) and IsWindowVisible to read its state back. */
#include <stdio.h>
#include <string.h>

#define TASKBAR 1
#define SW_HIDE 0

static int visible = 1;

int FindWindow(const char *lpClassName, const char *lpWindowName)
{
    return lpClassName != NULL && strcmp(lpClassName, "HHTaskBar") == 0 ? TASKBAR : 0;
}

int ShowWindow(int hwnd, int nCmdShow)
{
    int was = visible;
    if (hwnd != TASKBAR)
        return 0;
    visible = nCmdShow != SW_HIDE;
    printf("HHTaskBar %s\n", visible ? "shown" : "hidden");
    fflush(stdout);
    return was;
}

int IsWindowVisible(int hwnd)
{
    return hwnd == TASKBAR && visible;
}
