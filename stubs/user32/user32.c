/* Stand-in for Windows' user32.dll, which Mono does not have: Mono loads this libuser32.so from
 * beside the program for [DllImport("user32.dll")] and [DllImport("user32")].
 * MessageBeep only answers true; SendMessageA reads the COPYDATASTRUCT of a WM_COPYDATA message
 * and writes the UTF-16 text it points at to stderr, so that a run shows what arrived. */
#include <stdint.h>
#include <stdio.h>

#define WM_COPYDATA 0x4A

typedef struct
{
    intptr_t dwData;
    int32_t cbData;
    const uint16_t *lpData;
} COPYDATASTRUCT;

int MessageBeep(unsigned int type)
{
    return 1;
}

int SendMessageA(void *hwnd, int msg, intptr_t wParam, intptr_t lParam)
{
    const COPYDATASTRUCT *cds = (const COPYDATASTRUCT *)lParam;
    int i;

    if (msg != WM_COPYDATA || cds == NULL)
        return 0;
    fputs("WM_COPYDATA: ", stderr);
    for (i = 0; i < cds->cbData / 2; i++)
    {
        uint16_t c = cds->lpData[i];
        if (c < 0x80)
            fputc(c, stderr);
        else if (c < 0x800)
            fprintf(stderr, "%c%c", 0xC0 | (c >> 6), 0x80 | (c & 0x3F));
        else
            fprintf(stderr, "%c%c%c", 0xE0 | (c >> 12), 0x80 | ((c >> 6) & 0x3F), 0x80 | (c & 0x3F));
    }
    fputc('\n', stderr);
    fflush(stderr);
    return 1;
}
