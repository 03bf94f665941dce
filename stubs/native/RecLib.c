/*
 * Stand-in for RecLib.dll, the Windows disc-recorder library that can't be had here. Its drive
 * holds the disc of the BurnCD stand-in: a folder named by the BURNCD_DISC environment variable,
 * or "burncd-disc" under the temp folder. Only the calls that managed code makes are here.
 */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <sys/stat.h>
#include <sys/statvfs.h>

#define DISC_TYPE_DVD_R 0x11

static const char *disc_folder(char *buf, size_t size)
{
    const char *disc = getenv("BURNCD_DISC");
    const char *tmp = getenv("TMPDIR");
    if (disc) return disc;
    snprintf(buf, size, "%s/burncd-disc", tmp ? tmp : "/tmp");
    return buf;
}

/* 1 when the disc folder exists. */
int Rec_IsDeviceReady(void)
{
    char buf[1024];
    struct stat st;
    return stat(disc_folder(buf, sizeof buf), &st) == 0 && S_ISDIR(st.st_mode) ? 1 : 0;
}

/* Blank when the folder is empty, writable when it can be written, and the free space of the
   file system it lies on; 1 on success, 0 when there is no disc. */
int Rec_GetDiscInfoEx(int *isDiscBlank, int *isDiscWriteable, int *discType, uint64_t *remain)
{
    char buf[1024];
    const char *path = disc_folder(buf, sizeof buf);
    struct statvfs vfs;
    DIR *dir = opendir(path);
    if (!dir) return 0;
    int blank = 1;
    struct dirent *entry;
    while ((entry = readdir(dir)) != NULL)
        if (strcmp(entry->d_name, ".") != 0 && strcmp(entry->d_name, "..") != 0) blank = 0;
    closedir(dir);
    *isDiscBlank = blank;
    *isDiscWriteable = access(path, W_OK) == 0;
    *discType = DISC_TYPE_DVD_R;
    *remain = statvfs(path, &vfs) == 0 ? (uint64_t)vfs.f_bavail * vfs.f_frsize : 0;
    return 1;
}
