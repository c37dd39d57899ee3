/* Stand-in for Windows' user32, built off Windows into libuser32.so beside the program.
 * Only the two calls NativeMethods imports. */
#include <stdint.h>

/* The same name gives the same id in every process, in Windows' range for registered
 * messages (0xC000 to 0xFFFF). */
int RegisterWindowMessage(const char *name)
{
    uint32_t hash = 2166136261u;
    while (*name)
        hash = (hash ^ (unsigned char)*name++) * 16777619u;
    return 0xC000 + (int)(hash % 0x4000);
}

/* There is no other process's window to reach here. */
int PostMessage(void *hwnd, int msg, void *wparam, void *lparam)
{
    return 0;
}
