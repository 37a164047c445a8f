/* Stands in for two helpers of Windows' kernel32.dll on Linux: lstrcpynA and WideCharToMultiByte.
   The ANSI code page here is UTF-8, as Mono's default encoding is, so CP_ACP and CP_UTF8 both
   encode UTF-16 as UTF-8; other code pages fail. */
#include <stdint.h>
#include <string.h>

#define CP_ACP 0
#define CP_UTF8 65001

char *lstrcpynA(char *dst, const char *src, int n)
{
    int i = 0;
    if (n <= 0)
        return dst;
    for (; i < n - 1 && src[i]; i++)
        dst[i] = src[i];
    dst[i] = 0;
    return dst;
}

int WideCharToMultiByte(unsigned codePage, unsigned flags, const uint16_t *src, int cchSrc,
                        char *dst, int cbDst, const char *defaultChar, int *usedDefault)
{
    int i, n = 0;
    (void)flags;
    (void)defaultChar;
    if ((codePage != CP_ACP && codePage != CP_UTF8) || src == NULL)
        return 0;
    if (cchSrc < 0) /* -1: up to and including the terminating NUL */
        for (cchSrc = 1; src[cchSrc - 1]; cchSrc++)
            ;
    if (usedDefault)
        *usedDefault = 0;
    for (i = 0; i < cchSrc; i++) {
        uint32_t c = src[i];
        unsigned char b[4];
        int len, k;
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < cchSrc && src[i + 1] >= 0xDC00 && src[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (src[++i] - 0xDC00);
        else if (c >= 0xD800 && c < 0xE000)
            c = 0xFFFD; /* a lone surrogate */
        if (c < 0x80) { b[0] = c; len = 1; }
        else if (c < 0x800) { b[0] = 0xC0 | c >> 6; b[1] = 0x80 | (c & 0x3F); len = 2; }
        else if (c < 0x10000) { b[0] = 0xE0 | c >> 12; b[1] = 0x80 | (c >> 6 & 0x3F); b[2] = 0x80 | (c & 0x3F); len = 3; }
        else { b[0] = 0xF0 | c >> 18; b[1] = 0x80 | (c >> 12 & 0x3F); b[2] = 0x80 | (c >> 6 & 0x3F); b[3] = 0x80 | (c & 0x3F); len = 4; }
        if (cbDst != 0) {
            if (n + len > cbDst)
                return 0; /* ERROR_INSUFFICIENT_BUFFER */
            for (k = 0; k < len; k++)
                dst[n + k] = (char)b[k];
        }
        n += len;
    }
    return n;
}
