/*
 * Replacement for the vendor's YkPosdll.dll, which can't be had here: the exports that
 * src/YkPosDll.cs declares, sending ESC/POS commands to the printer port and reading its
 * answers back. Built with gcc as libYkPosdll.so, which Mono's DllImport finds for
 * "YkPosdll.dll". Each export returns 1 on success, -1 on failure or when no port is open.
 */
#include <fcntl.h>
#include <poll.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <unistd.h>

static int fd = -1;

static int send_bytes(const void *p, size_t n)
{
    return fd >= 0 && write(fd, p, n) == (ssize_t)n ? 1 : -1;
}

/* Sends a three-byte query and waits up to a second for the one-byte answer. */
static int query(unsigned char a, unsigned char b, unsigned char n)
{
    unsigned char cmd[3] = { a, b, n }, c;
    struct pollfd p = { fd, POLLIN, 0 };
    if (fd < 0)
        return -1;
    tcflush(fd, TCIFLUSH);
    if (send_bytes(cmd, 3) < 0 || poll(&p, 1, 1000) != 1 || read(fd, &c, 1) != 1)
        return -1;
    return c;
}

int YkCloseDevice(void)
{
    if (fd < 0)
        return -1;
    close(fd);
    fd = -1;
    return 1;
}

/* Port 13 is USB: the device file in YKPOS_DEVICE, else /dev/usb/lp0. */
int YkOpenDevice(int iport, int baud)
{
    const char *path = getenv("YKPOS_DEVICE");
    YkCloseDevice();
    if (iport != 13)
        return -1;
    fd = open(path ? path : "/dev/usb/lp0", O_RDWR | O_NOCTTY);
    return fd >= 0 ? 1 : -1;
}

int YkIsConnected(void) { return query(0x10, 0x04, 1) >= 0 ? 1 : -1; }
int YkInitPrinter(void) { return send_bytes("\x1b\x40", 2); }
int YkPrintStr(const char *s) { return send_bytes(s, strlen(s)); }
int YkFeedPaper(void) { return send_bytes("\n", 1); }
int YkGetStatus(unsigned char n) { return query(0x10, 0x04, n); }
int YkGetPrinterStatus(unsigned char n) { return query(0x1d, 0x72, n); }

int YkCutPaper(int m, int n)
{
    unsigned char cmd[4] = { 0x1d, 0x56, m, n };
    return send_bytes(cmd, 4);
}

int YkPrintBarCode(int m, int n, const char *data)
{
    unsigned char cmd[4] = { 0x1d, 0x6b, m, n };
    return send_bytes(cmd, 4) > 0 ? send_bytes(data, n) : -1;
}

static unsigned int le(const unsigned char *p, int n)
{
    unsigned int v = 0;
    while (n--)
        v = v << 8 | p[n];
    return v;
}

/*
 * Reads a monochrome BMP (uncompressed, 1 bit a pixel) into rows of (*w + 7) / 8 bytes from the
 * top, the leftmost pixel in the high bit, 1 where the palette colour is dark. NULL for anything else.
 */
static unsigned char *load_bmp(const char *path, int *w, int *h)
{
    unsigned char *f = NULL, *r = NULL, *pal;
    long size;
    int xb, x, y, stride, off;
    FILE *in = fopen(path, "rb");
    if (!in)
        return NULL;
    fseek(in, 0, SEEK_END);
    size = ftell(in);
    rewind(in);
    if (size < 62 || !(f = malloc(size)) || fread(f, 1, size, in) != (size_t)size)
        goto done;
    *w = (int)le(f + 18, 4);
    *h = (int)le(f + 22, 4);
    off = (int)le(f + 10, 4);
    pal = f + 14 + le(f + 14, 4);
    stride = (*w + 31) / 32 * 4;
    if (f[0] != 'B' || f[1] != 'M' || le(f + 28, 2) != 1 || le(f + 30, 4) != 0 || *w <= 0 || *h == 0
        || pal + 8 > f + size || off + (long)stride * abs(*h) > size)
        goto done;
    xb = (*w + 7) / 8;
    r = calloc((size_t)xb * abs(*h), 1);
    for (y = 0; r && y < abs(*h); y++)
    {
        unsigned char *row = f + off + (long)stride * (*h > 0 ? *h - 1 - y : y);
        for (x = 0; x < *w; x++)
        {
            unsigned char *c = pal + 4 * (row[x / 8] >> (7 - x % 8) & 1);
            if (c[0] + c[1] + c[2] < 384)
                r[y * xb + x / 8] |= 0x80 >> (x % 8);
        }
    }
    *h = abs(*h);
done:
    free(f);
    fclose(in);
    return r;
}

/* GS v 0 0 xL xH yL yH, then the rows. */
int YkPrintRasterBmp(const char *path)
{
    int w, h, xb, ret;
    unsigned char *r = fd >= 0 ? load_bmp(path, &w, &h) : NULL, cmd[8] = { 0x1d, 0x76, 0x30, 0 };
    if (!r)
        return -1;
    xb = (w + 7) / 8;
    cmd[4] = xb; cmd[5] = xb >> 8; cmd[6] = h; cmd[7] = h >> 8;
    ret = send_bytes(cmd, 8) > 0 ? send_bytes(r, (size_t)xb * h) : -1;
    free(r);
    return ret;
}

/* ESC 3 24, then per band of 24 rows ESC * m nL nH and 3 bytes a column, LF; at the end ESC 2. */
int YkPrintBitmap(const char *path, int m)
{
    int w, h, xb, x, k, y, ret;
    unsigned char *r = fd >= 0 ? load_bmp(path, &w, &h) : NULL, *band;
    if (!r)
        return -1;
    xb = (w + 7) / 8;
    band = malloc((size_t)w * 3 + 6);
    ret = send_bytes("\x1b\x33\x18", 3);
    for (y = 0; ret > 0 && y < h; y += 24)
    {
        band[0] = 0x1b; band[1] = 0x2a; band[2] = m; band[3] = w; band[4] = w >> 8;
        memset(band + 5, 0, (size_t)w * 3);
        for (x = 0; x < w; x++)
            for (k = 0; k < 24 && y + k < h; k++)
                if (r[(y + k) * xb + x / 8] & 0x80 >> (x % 8))
                    band[5 + x * 3 + k / 8] |= 0x80 >> (k % 8);
        band[5 + w * 3] = '\n';
        ret = send_bytes(band, (size_t)w * 3 + 6);
    }
    if (ret > 0)
        ret = send_bytes("\x1b\x32", 2);
    free(band);
    free(r);
    return ret;
}
