/*
 * Stand-in for VideoConverterDLL.dll, the Windows video engine and renderer that can't be had
 * here. It reads no codec: a clip's duration is derived from its file size (one second per
 * 10,000 bytes), its picture is 720x480 with one audio stream, and every frame or thumbnail it
 * writes is a BMP whose colours come from the file's bytes and the frame's time. The renderer is
 * a clock over the items' start..end spans (microseconds) that plays, pauses, seeks and stops.
 * The structs mirror the packed layouts of MediaItem, DECODER_INFO and ConvertOption up to the
 * fields read. Paths arrive in UTF-16 with backslashes.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include <sys/stat.h>

#pragma pack(push, 1)
typedef struct {
    char name[32];
    int32_t id, bAudioStream, format, sampleRate, channels, bitsPerSample;
} AudioStreamInfo;

typedef struct {
    int64_t duration;
    int32_t seekable, canDeinterlace, bVideoStream, videoFormat, width, height;
    int32_t codecWidth, codecHeight, frameRateNum, frameRateDen, defaultAudioStream, audioStreamCount;
    AudioStreamInfo audio[99];
    char thumbnail[260];
    char framesPosFileName[260];
} DecoderInfo;

typedef struct {
    int32_t cbsize;
    uint16_t fileName[260];
    int32_t mediaType;
    DecoderInfo info;
    int64_t startPos, endPos;
} MediaItem;

typedef struct {
    int32_t cbSize;
    uint16_t outfile[256], format[64], target[64];
    int32_t device;
    uint16_t vcodec[64];
    int32_t videoTag, videoBitrate, videoQuality, frameNum, frameDen, width, height;
} ConvertOption;
#pragma pack(pop)

enum { RENDER_OK = 0, RENDER_MEDIAITEM_SIZE = 1001, RENDER_MEDIAITEM_COUNT = 1002 };
#define US_PER_BYTE 100LL
#define FAILED 1

/* UTF-16 to UTF-8, with backslashes turned into slashes. */
static void to_path(const uint16_t *src, size_t max, char *dst, size_t size)
{
    size_t o = 0;
    for (size_t i = 0; i < max && src[i] && o + 4 < size; i++) {
        uint32_t c = src[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < max && src[i + 1] >= 0xDC00 && src[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (src[++i] - 0xDC00);
        if (c == '\\') c = '/';
        if (c < 0x80) dst[o++] = (char)c;
        else if (c < 0x800) { dst[o++] = 0xC0 | c >> 6; dst[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { dst[o++] = 0xE0 | c >> 12; dst[o++] = 0x80 | (c >> 6 & 0x3F); dst[o++] = 0x80 | (c & 0x3F); }
        else { dst[o++] = 0xF0 | c >> 18; dst[o++] = 0x80 | (c >> 12 & 0x3F); dst[o++] = 0x80 | (c >> 6 & 0x3F); dst[o++] = 0x80 | (c & 0x3F); }
    }
    dst[o] = 0;
}

/* FNV-1a over the first 4 KB of the file; -1 when it can't be read. */
static int64_t file_hash(const char *path, int64_t *size)
{
    struct stat st;
    FILE *f = fopen(path, "rb");
    if (!f || stat(path, &st) != 0 || !S_ISREG(st.st_mode)) { if (f) fclose(f); return -1; }
    unsigned char buf[4096];
    size_t n = fread(buf, 1, sizeof buf, f);
    fclose(f);
    uint32_t h = 2166136261u;
    for (size_t i = 0; i < n; i++) h = (h ^ buf[i]) * 16777619u;
    *size = st.st_size;
    return h;
}

/* A 24-bit BMP: a vertical gradient of the colour taken from the clip's hash and the time. */
static int write_bmp(const char *path, int w, int h, uint32_t hash, int64_t time_us)
{
    if (w <= 0 || h <= 0) return FAILED;
    FILE *f = fopen(path, "wb");
    if (!f) return FAILED;
    uint32_t colour = hash ^ (uint32_t)(time_us / 1000000) * 0x1F3D5Bu;
    int row = (w * 3 + 3) & ~3;
    uint32_t data = (uint32_t)row * h, v;
    unsigned char head[54] = { 'B', 'M' };
    v = 54 + data; memcpy(head + 2, &v, 4);
    v = 54; memcpy(head + 10, &v, 4);
    v = 40; memcpy(head + 14, &v, 4);
    memcpy(head + 18, &w, 4);
    memcpy(head + 22, &h, 4);
    head[26] = 1; head[28] = 24;
    memcpy(head + 34, &data, 4);
    fwrite(head, 1, 54, f);
    unsigned char *line = calloc(1, row);
    for (int y = 0; y < h; y++) {
        for (int x = 0; x < w; x++) {
            line[x * 3] = (colour & 0xFF) * y / h;
            line[x * 3 + 1] = (colour >> 8 & 0xFF) * y / h;
            line[x * 3 + 2] = (colour >> 16 & 0xFF) * y / h;
        }
        fwrite(line, 1, row, f);
    }
    free(line);
    return fclose(f) == 0 ? 0 : FAILED;
}

/* Items lie back to back, each as long as the first one's cbsize says, as VideoPlay writes them. */
static const MediaItem *item_at(const MediaItem *items, int i)
{
    return (const MediaItem *)((const char *)items + (size_t)items[0].cbsize * i);
}

static DecoderInfo media_info;

static int fill_info(const uint16_t *fileName, uint32_t *hash)
{
    char path[1024];
    int64_t size = 0, h;
    to_path(fileName, 260, path, sizeof path);
    if ((h = file_hash(path, &size)) < 0) return FAILED;
    *hash = (uint32_t)h;
    memset(&media_info, 0, sizeof media_info);
    media_info.duration = size * US_PER_BYTE;
    media_info.seekable = 1;
    media_info.bVideoStream = 1;
    media_info.width = media_info.codecWidth = 720;
    media_info.height = media_info.codecHeight = 480;
    media_info.frameRateNum = 30;
    media_info.frameRateDen = 1;
    media_info.audioStreamCount = 1;
    strcpy(media_info.audio[0].name, "Audio 1");
    media_info.audio[0].bAudioStream = 1;
    media_info.audio[0].sampleRate = 48000;
    media_info.audio[0].channels = 2;
    media_info.audio[0].bitsPerSample = 16;
    return 0;
}

/* Fills the clip's info and writes its thumbnail into tempFolder. */
int VideoConverter_GetMediaInfo(const uint16_t *fileName, const uint16_t *tempFolder, DecoderInfo **mediaInfo, int disable)
{
    uint32_t hash;
    char folder[1024], name[1024];
    if (fill_info(fileName, &hash) != 0) return FAILED;
    to_path(tempFolder, 260, folder, sizeof folder);
    to_path(fileName, 260, name, sizeof name);
    const char *base = strrchr(name, '/') ? strrchr(name, '/') + 1 : name;
    snprintf(media_info.thumbnail, sizeof media_info.thumbnail, "%s%s%s.bmp", folder,
             folder[0] && folder[strlen(folder) - 1] != '/' ? "/" : "", base);
    if (write_bmp(media_info.thumbnail, 160, 120, hash, 0) != 0) return FAILED;
    *mediaInfo = &media_info;
    return 0;
}

/* Writes the frame at timepos as a BMP at the path given in place of a folder. */
int VideoConverter_GetMediaInfo2(const uint16_t *fileName, const uint16_t *bmpPath, DecoderInfo **mediaInfo, int64_t timepos)
{
    uint32_t hash;
    char path[1024];
    if (fill_info(fileName, &hash) != 0) return FAILED;
    to_path(bmpPath, 260, path, sizeof path);
    snprintf(media_info.thumbnail, sizeof media_info.thumbnail, "%s", path);
    if (write_bmp(path, 160, 120, hash, timepos) != 0) return FAILED;
    *mediaInfo = &media_info;
    return 0;
}

typedef struct { volatile int aborted; } Converter;

void *VideoConverter_CreateConverterObj(void)
{
    return calloc(1, sizeof(Converter));
}

void *VideoConverter_DestoryObj(Converter *converter)
{
    free(converter);
    return NULL;
}

int VideoConverter_AbortObj(Converter *converter)
{
    if (converter) converter->aborted = 1;
    return 0;
}

/* Writes the numbered frames of the outfile pattern (%d from 1), one per frameDen/frameNum
   seconds of each item's span, taking 100 ms a frame; nonzero once aborted. */
int VideoConverter_ConvertOnCurThread(Converter *converter, const MediaItem *items, int count,
    const ConvertOption *opt, void *hRendParent, int rendWidth, int rendHeight, void *hMsg)
{
    if (!converter || !items || !opt || count <= 0) return FAILED;
    if (opt->frameNum <= 0 || opt->frameDen <= 0) return FAILED;
    char pattern[1024], path[1200];
    to_path(opt->outfile, 256, pattern, sizeof pattern);
    int64_t step = 1000000LL * opt->frameDen / opt->frameNum;
    int index = 1;
    for (int i = 0; i < count; i++) {
        const MediaItem *item = item_at(items, i);
        int64_t size;
        char name[1024];
        to_path(item->fileName, 260, name, sizeof name);
        int64_t hash = file_hash(name, &size);
        if (hash < 0) return FAILED;
        for (int64_t t = item->startPos; t < item->endPos; t += step) {
            if (converter->aborted) return FAILED;
            snprintf(path, sizeof path, pattern, index++);
            if (write_bmp(path, opt->width, opt->height, (uint32_t)hash, t) != 0) return FAILED;
            usleep(100000);
        }
    }
    return converter->aborted ? FAILED : 0;
}

/* The renderer's clock. */
static int rendering = 0, paused = 0;
static int64_t total_us = 0, base_us = 0, started_at = 0;

static int64_t now_us(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec * 1000000LL + ts.tv_nsec / 1000;
}

int64_t VideoConverter_GetCurrentTime(void)
{
    if (!rendering) return 0;
    int64_t pos = paused ? base_us : base_us + now_us() - started_at;
    return pos < total_us ? pos : total_us;
}

int64_t VideoConverter_GetDuration(void)
{
    return rendering ? total_us : 0;
}

int VideoConverter_Render(const MediaItem *items, void *hParent, int width, int height, int count,
    void *hCropParent, int cropWidth, int cropHeight)
{
    if (count <= 0) return RENDER_MEDIAITEM_COUNT;
    if (!items || items[0].cbsize < (int)sizeof(MediaItem)) return RENDER_MEDIAITEM_SIZE;
    total_us = 0;
    for (int i = 0; i < count; i++) {
        const MediaItem *item = item_at(items, i);
        if (item->cbsize != items[0].cbsize) return RENDER_MEDIAITEM_SIZE;
        total_us += item->endPos - item->startPos;
    }
    rendering = 1;
    paused = 0;
    base_us = 0;
    started_at = now_us();
    return RENDER_OK;
}

int VideoConverter_Pause(void)
{
    if (!rendering || paused) return FAILED;
    base_us = VideoConverter_GetCurrentTime();
    paused = 1;
    return 0;
}

int VideoConverter_Resume(void)
{
    if (!rendering || !paused) return FAILED;
    paused = 0;
    started_at = now_us();
    return 0;
}

int VideoConverter_RenderSeek(int64_t pos)
{
    if (!rendering) return FAILED;
    base_us = pos < 0 ? 0 : pos > total_us ? total_us : pos;
    started_at = now_us();
    return 0;
}

int VideoConverter_Abort(void)
{
    rendering = paused = 0;
    total_us = base_us = 0;
    return 0;
}

/* The renderer draws nothing, so the crop is only checked. */
int VideoConverter_Render_SetCrop(int x, int y, int width, int height)
{
    return width < 0 || height < 0 ? FAILED : 0;
}

/* The stand-in sends no messages, so the window is not kept. */
void VideoConverter_SetMsgHWND(void *hwnd)
{
}
