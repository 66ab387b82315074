/*
 * Stand-in for Windows' user32.dll, kernel32.dll and shell32.dll and for the product's own
 * RennoVikExt.dll, on a machine that lacks them. It exports the functions the program's
 * DllImports name. src/RennoVik.csproj builds it with gcc as libwin32stub.so next to
 * RennoVik.exe, and the dllmap lines in RennoVik.exe.config (src/App.config) send the four dll
 * names to it.
 *
 * Real work:
 *  - GetPrivateProfileString reads the INI file (UTF-8, UTF-16 to the caller).
 *  - DefineDosDevice/QueryDosDevice keep drive mappings as symlinks "<name>" -> "<target as given>"
 *    in the folder $RENNOVIK_DOSDEVICES (default /tmp/rennovik-dosdevices), so other processes
 *    see them. A new definition replaces the old one.
 *  - GetVolumeNameForVolumeMountPoint answers for mount points only (a path whose device differs
 *    from its parent's, or "/"), with a volume name made from the device number.
 *  - RunProgram starts "path" with the arguments split by /bin/sh; elevation means nothing here.
 * Failures report Windows error codes through errno, which Mono takes as the last error.
 * Icons, carets, beeps and window messages get a plain answer: no icon, success, 0.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <unistd.h>

typedef uint16_t WCHAR;

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_ACCESS_DENIED 5
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define DDD_REMOVE_DEFINITION 2

/* UTF-16 to a new UTF-8 string (NULL stays NULL). */
static char *to_utf8(const WCHAR *s)
{
    size_t n = 0, i;
    char *out, *p;
    if (s == NULL)
        return NULL;
    while (s[n])
        n++;
    out = p = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) {
            *p++ = c;
        } else if (c < 0x800) {
            *p++ = 0xC0 | c >> 6;
            *p++ = 0x80 | (c & 0x3F);
        } else if (c < 0x10000) {
            *p++ = 0xE0 | c >> 12;
            *p++ = 0x80 | (c >> 6 & 0x3F);
            *p++ = 0x80 | (c & 0x3F);
        } else {
            *p++ = 0xF0 | c >> 18;
            *p++ = 0x80 | (c >> 12 & 0x3F);
            *p++ = 0x80 | (c >> 6 & 0x3F);
            *p++ = 0x80 | (c & 0x3F);
        }
    }
    *p = 0;
    return out;
}

/* UTF-8 to UTF-16 into d, at most max units, terminated; returns the units written. A byte that
 * starts no valid sequence is taken as Latin-1. */
static int to_utf16(const char *s, WCHAR *d, int max)
{
    const unsigned char *u = (const unsigned char *)s;
    int n = 0, len, k;
    while (*u && n < max) {
        uint32_t c = *u;
        len = c >= 0xF0 ? 4 : c >= 0xE0 ? 3 : c >= 0xC0 ? 2 : 1;
        for (k = 1; k < len; k++)
            if ((u[k] & 0xC0) != 0x80)
                len = 1;
        if (len > 1) {
            c &= 0x3F >> (len - 1);
            for (k = 1; k < len; k++)
                c = c << 6 | (u[k] & 0x3F);
        }
        u += len;
        if (c >= 0x10000) {
            if (n + 2 > max)
                break;
            d[n++] = 0xD800 + ((c - 0x10000) >> 10);
            c = 0xDC00 + ((c - 0x10000) & 0x3FF);
        }
        d[n++] = c;
    }
    d[n] = 0;
    return n;
}

static char *trim(char *s)
{
    char *e = s + strlen(s);
    while (*s == ' ' || *s == '\t')
        s++;
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n'))
        *--e = 0;
    return s;
}

/* ---- kernel32 ---- */

/* As on Windows: the value of key in section (names case-insensitive; value trimmed, one pair of
 * quotes removed) or else the default, at most size - 1 characters; returns the count copied. */
int GetPrivateProfileString(const WCHAR *section, const WCHAR *key, const WCHAR *def,
                            WCHAR *buffer, int size, const WCHAR *file)
{
    char *sec = to_utf8(section), *k = to_utf8(key), *path = to_utf8(file);
    char *value = to_utf8(def), line[4096];
    int in_section = 0, n = 0;
    FILE *f = path ? fopen(path, "r") : NULL;
    while (f && sec && k && fgets(line, sizeof line, f)) {
        char *l = trim(line), *eq;
        if (strncmp(l, "\xEF\xBB\xBF", 3) == 0)
            l += 3;
        if (*l == '[') {
            char *end = strchr(l, ']');
            if (end)
                *end = 0;
            in_section = strcasecmp(trim(l + 1), sec) == 0;
        } else if (in_section && *l != ';' && (eq = strchr(l, '=')) != NULL) {
            char *v;
            size_t vl;
            *eq = 0;
            if (strcasecmp(trim(l), k) != 0)
                continue;
            v = trim(eq + 1);
            vl = strlen(v);
            if (vl >= 2 && (*v == '"' || *v == '\'') && v[vl - 1] == *v) {
                v[vl - 1] = 0;
                v++;
            }
            free(value);
            value = strdup(v);
            break;
        }
    }
    if (f)
        fclose(f);
    if (size > 0)
        n = to_utf16(value ? value : "", buffer, size - 1);
    free(sec);
    free(k);
    free(path);
    free(value);
    return n;
}

/* The symlink path of a device name, or NULL for a name that is no plain file name. */
static char *device_link(const WCHAR *device)
{
    const char *dir = getenv("RENNOVIK_DOSDEVICES");
    char *name = to_utf8(device), *link = NULL;
    if (dir == NULL || *dir == 0)
        dir = "/tmp/rennovik-dosdevices";
    if (name && *name && *name != '.' && !strchr(name, '/') && !strchr(name, '\\')) {
        mkdir(dir, 0777);
        if (asprintf(&link, "%s/%s", dir, name) < 0)
            link = NULL;
    }
    free(name);
    return link;
}

int DefineDosDevice(uint32_t flags, const WCHAR *device, const WCHAR *target)
{
    char *link = device_link(device), *to = to_utf8(target);
    int err = 0;
    if (link == NULL)
        err = ERROR_INVALID_PARAMETER;
    else if (flags & DDD_REMOVE_DEFINITION)
        err = unlink(link) == 0 ? 0 : ERROR_FILE_NOT_FOUND;
    else if (to == NULL || *to == 0)
        err = ERROR_INVALID_PARAMETER;
    else if (unlink(link), symlink(to, link) != 0)
        err = ERROR_ACCESS_DENIED;
    free(link);
    free(to);
    errno = err;
    return err == 0;
}

/* Stores "target\0\0" and returns the characters stored, as Windows does. */
uint32_t QueryDosDevice(const WCHAR *device, WCHAR *buffer, uint32_t max)
{
    char *link = device_link(device), target[4096];
    WCHAR wide[4096];
    ssize_t len = link ? readlink(link, target, sizeof target - 1) : -1;
    uint32_t n;
    free(link);
    if (len < 0) {
        errno = ERROR_FILE_NOT_FOUND;
        return 0;
    }
    target[len] = 0;
    n = to_utf16(target, wide, 4095);
    if (n + 2 > max) {
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    memcpy(buffer, wide, (n + 1) * sizeof(WCHAR));
    buffer[n + 1] = 0;
    return n + 2;
}

int GetVolumeNameForVolumeMountPoint(const WCHAR *mountPoint, WCHAR *name, uint32_t size)
{
    char *path = to_utf8(mountPoint), *parent = NULL, volume[64];
    struct stat self, up;
    int ok = path && asprintf(&parent, "%s/..", path) > 0 && stat(path, &self) == 0
             && stat(parent, &up) == 0
             && (self.st_dev != up.st_dev || self.st_ino == up.st_ino);
    free(path);
    free(parent);
    if (ok) {
        snprintf(volume, sizeof volume, "\\\\?\\Volume{%08lx-0000-0000-0000-000000000000}\\",
                 (unsigned long)self.st_dev);
        ok = strlen(volume) < size;
    }
    if (ok)
        to_utf16(volume, name, size - 1);
    errno = ok ? 0 : ERROR_INVALID_PARAMETER;
    return ok;
}

/* ---- RennoVikExt.dll ---- */

/* Runs sh -c 'exec "$0" <args>' <path>, so the arguments are split as a shell splits them and the
 * path needs no quoting. A second fork leaves no child behind to reap. */
int RunProgram(void *hwnd, const WCHAR *path, const WCHAR *args, int allowElevate, int forceElevate)
{
    char *file = to_utf8(path), *params = to_utf8(args), *script = NULL;
    pid_t pid;
    int err = 0;
    if (file == NULL || access(file, F_OK) != 0) {
        err = ERROR_FILE_NOT_FOUND;
    } else if (access(file, X_OK) != 0) {
        err = ERROR_ACCESS_DENIED;
    } else if (asprintf(&script, "exec \"$0\" %s", params ? params : "") < 0 || (pid = fork()) < 0) {
        err = ERROR_NOT_ENOUGH_MEMORY;
    } else {
        char *argv[] = { "/bin/sh", "-c", script, file, NULL };
        if (pid == 0) {
            if (fork() == 0)
                execv(argv[0], argv);
            _exit(0);
        }
        while (waitpid(pid, NULL, 0) < 0 && errno == EINTR)
            ;
    }
    free(file);
    free(params);
    free(script);
    errno = err;
    return err == 0;
}

/* ---- user32 / shell32: plain answers ---- */

int MessageBeep(uint32_t type) { return 1; }
void *GetWindow(void *hwnd, uint32_t cmd) { return NULL; }
intptr_t SendMessage(void *hwnd, uint32_t msg, intptr_t wParam, intptr_t lParam) { return 0; }
intptr_t SetWindowLong(void *hwnd, int index, void *proc) { return 0; }
intptr_t CallWindowProc(void *prev, void *hwnd, int msg, intptr_t wParam, intptr_t lParam) { return 0; }
intptr_t DefWindowProc(void *hwnd, int msg, intptr_t wParam, intptr_t lParam) { return 0; }
int DestroyIcon(void *icon) { return 1; }
int CreateCaret(void *hwnd, int bitmap, int width, int height) { return 1; }
int HideCaret(void *hwnd) { return 1; }
int ShowCaret(void *hwnd) { return 1; }
int SetCaretPos(int x, int y) { return 1; }
int DestroyCaret(void) { return 1; }

/* SHFILEINFO starts with hIcon. */
intptr_t SHGetFileInfo(const WCHAR *path, uint32_t attributes, void **info, uint32_t size, uint32_t flags)
{
    *info = NULL;
    return 0;
}

void *ExtractIcon(void *instance, const char *file, uint32_t index) { return NULL; }
int ExtractIconEx(const WCHAR *file, int index, void **large, void **small, int count) { return 0; }
