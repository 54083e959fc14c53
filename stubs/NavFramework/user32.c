/* Stand-in for Windows' user32.dll: the two functions FormTweaker calls. No window manager runs here,
   so SendMessage reports the drag it is asked to start, to stderr or to the file USER32_LOG names. */
#include <stdio.h>
#include <stdlib.h>

int ReleaseCapture(void)
{
    return 1;
}

int SendMessage(void *hWnd, int Msg, int wParam, int lParam)
{
    const char *path = getenv("USER32_LOG");
    FILE *log = path ? fopen(path, "a") : stderr;
    if (log == NULL)
        return 0;
    fprintf(log, "SendMessage %ld 0x%X %d %d\n", (long)hWnd, Msg, wParam, lParam);
    if (log != stderr)
        fclose(log);
    return 0;
}
