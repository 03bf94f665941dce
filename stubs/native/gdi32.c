/*
 * Stand-in for gdi32.dll (Windows): memory device contexts with 32-bit bitmaps selected into
 * them, and BitBlt between them. A source that isn't one of its memory contexts, such as the
 * screen context of the user32 stand-in, reads as black, since there is no screen to copy.
 */
#include <stdint.h>
#include <stdlib.h>

typedef struct { int width, height; uint32_t *pixels; } Bitmap;
typedef struct Dc { Bitmap *bitmap; struct Dc *next; } Dc;

static Dc *dcs = NULL;

static Dc *find_dc(void *hdc)
{
    for (Dc *dc = dcs; dc; dc = dc->next)
        if (dc == hdc) return dc;
    return NULL;
}

void *CreateCompatibleDC(void *hdc)
{
    Dc *dc = calloc(1, sizeof(Dc));
    dc->next = dcs;
    dcs = dc;
    return dc;
}

void *CreateBitmap(int width, int height, unsigned planes, unsigned bitsPerPixel, const void *bits)
{
    if (width < 0 || height < 0) return NULL;
    Bitmap *bitmap = calloc(1, sizeof(Bitmap));
    bitmap->width = width;
    bitmap->height = height;
    bitmap->pixels = calloc((size_t)width * height + 1, sizeof(uint32_t));
    return bitmap;
}

/* Selects a bitmap into a memory context and returns the one it held. */
void *SelectObject(void *hdc, void *object)
{
    Dc *dc = find_dc(hdc);
    if (!dc) return NULL;
    Bitmap *previous = dc->bitmap;
    dc->bitmap = object;
    return previous;
}

int BitBlt(void *hdcDest, int x, int y, int width, int height, void *hdcSrc, int xSrc, int ySrc, int rop)
{
    Dc *dest = find_dc(hdcDest), *src = find_dc(hdcSrc);
    if (!dest || !dest->bitmap) return 0;
    Bitmap *d = dest->bitmap, *s = src ? src->bitmap : NULL;
    for (int row = 0; row < height; row++)
        for (int col = 0; col < width; col++) {
            int dx = x + col, dy = y + row, sx = xSrc + col, sy = ySrc + row;
            if (dx < 0 || dy < 0 || dx >= d->width || dy >= d->height) continue;
            int inside = s && sx >= 0 && sy >= 0 && sx < s->width && sy < s->height;
            d->pixels[(size_t)dy * d->width + dx] = inside ? s->pixels[(size_t)sy * s->width + sx] : 0;
        }
    return 1;
}
