/* Stands in for the Windows kernel32 file-mapping calls that 006 InterProcessMemory declares
   (CreateFile, CreateFileMapping, OpenFileMapping, MapViewOfFile, UnmapViewOfFile,
   FlushViewOfFile, CloseHandle, GetLastError), on POSIX shm_open and mmap. */
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <unistd.h>

#define INVALID_HANDLE ((void *)(intptr_t)-1)
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_ALREADY_EXISTS 183

typedef struct handle { int fd; char *shm_name; } handle;
typedef struct view { void *addr; size_t len; struct view *next; } view;

static __thread int last_error;
static view *views;
static pthread_mutex_t views_lock = PTHREAD_MUTEX_INITIALIZER;

static int win_error(int e)
{
    switch (e) {
    case ENOENT: return ERROR_FILE_NOT_FOUND;
    case EACCES: case EPERM: return ERROR_ACCESS_DENIED;
    case EBADF: return ERROR_INVALID_HANDLE;
    case EEXIST: return ERROR_ALREADY_EXISTS;
    default: return e;
    }
}

static void *fail(void)
{
    last_error = win_error(errno);
    return NULL;
}

static void shm_path(char *buf, size_t n, const char *name)
{
    snprintf(buf, n, "/%s", name);
    for (char *p = buf + 1; *p; p++)
        if (*p == '/' || *p == '\\') *p = '_';
}

static handle *new_handle(int fd, const char *shm_name)
{
    handle *h = malloc(sizeof *h);
    h->fd = fd;
    h->shm_name = shm_name ? strdup(shm_name) : NULL;
    return h;
}

/* access: GENERIC_READ 0x80000000, GENERIC_WRITE 0x40000000, GENERIC_ALL 0x10000000;
   disposition 1..5 as on Windows. */
void *CreateFile(const char *path, int32_t access, int32_t share, void *security,
                 int32_t disposition, int32_t attributes, void *template_file)
{
    int rd = (access & 0x90000000u) != 0, wr = (access & 0x50000000) != 0;
    int flags = rd && wr ? O_RDWR : wr ? O_WRONLY : O_RDONLY;
    switch (disposition) {
    case 1: flags |= O_CREAT | O_EXCL; break;
    case 2: flags |= O_CREAT | O_TRUNC; break;
    case 4: flags |= O_CREAT; break;
    case 5: flags |= O_TRUNC; break;
    }
    int fd = open(path, flags, 0644);
    if (fd < 0) { fail(); return INVALID_HANDLE; }
    last_error = 0;
    return new_handle(fd, NULL);
}

void *CreateFileMapping(void *file, void *attributes, int32_t protect,
                        int32_t size_high, int32_t size_low, const char *name)
{
    off_t size = ((off_t)(uint32_t)size_high << 32) | (uint32_t)size_low;
    int fd, created = 1;
    char path[256];
    if (file == INVALID_HANDLE) {
        if (!name) { errno = EINVAL; return fail(); }
        shm_path(path, sizeof path, name);
        fd = shm_open(path, O_RDWR | O_CREAT | O_EXCL, 0600);
        if (fd < 0 && errno == EEXIST) {
            created = 0;
            fd = shm_open(path, O_RDWR, 0600);
        }
        if (fd < 0) return fail();
    } else {
        if (!file) { errno = EBADF; return fail(); }
        fd = dup(((handle *)file)->fd);
        if (fd < 0) return fail();
    }
    struct stat st;
    if (fstat(fd, &st) == 0 && st.st_size < size && ftruncate(fd, size) != 0) {
        close(fd);
        return fail();
    }
    last_error = created ? 0 : ERROR_ALREADY_EXISTS;
    return new_handle(fd, file == INVALID_HANDLE && created ? path : NULL);
}

void *OpenFileMapping(int32_t access, int32_t inherit, const char *name)
{
    char path[256];
    if (!name) { errno = EINVAL; return fail(); }
    shm_path(path, sizeof path, name);
    int fd = shm_open(path, O_RDWR, 0600);
    if (fd < 0) return fail();
    last_error = 0;
    return new_handle(fd, NULL);
}

void *MapViewOfFile(void *mapping, int32_t access, int32_t offset_high, int32_t offset_low,
                    size_t bytes)
{
    if (!mapping || mapping == INVALID_HANDLE) { errno = EBADF; return fail(); }
    int fd = ((handle *)mapping)->fd;
    off_t offset = ((off_t)(uint32_t)offset_high << 32) | (uint32_t)offset_low;
    if (bytes == 0) {
        struct stat st;
        if (fstat(fd, &st) != 0) return fail();
        bytes = st.st_size - offset;
    }
    int prot = access == 4 ? PROT_READ : PROT_READ | PROT_WRITE;
    void *addr = mmap(NULL, bytes, prot, access == 1 ? MAP_PRIVATE : MAP_SHARED, fd, offset);
    if (addr == MAP_FAILED) return fail();
    view *v = malloc(sizeof *v);
    v->addr = addr;
    v->len = bytes;
    pthread_mutex_lock(&views_lock);
    v->next = views;
    views = v;
    pthread_mutex_unlock(&views_lock);
    last_error = 0;
    return addr;
}

int32_t UnmapViewOfFile(void *addr)
{
    view *v = NULL;
    pthread_mutex_lock(&views_lock);
    for (view **p = &views; *p; p = &(*p)->next)
        if ((*p)->addr == addr) { v = *p; *p = v->next; break; }
    pthread_mutex_unlock(&views_lock);
    if (!v) { last_error = ERROR_INVALID_HANDLE; return 0; }
    int ok = munmap(v->addr, v->len) == 0;
    free(v);
    if (!ok) { fail(); return 0; }
    last_error = 0;
    return 1;
}

int32_t FlushViewOfFile(void *addr, size_t bytes)
{
    size_t len = bytes;
    pthread_mutex_lock(&views_lock);
    for (view *v = views; v; v = v->next)
        if ((char *)addr >= (char *)v->addr && (char *)addr < (char *)v->addr + v->len) {
            size_t rest = v->len - ((char *)addr - (char *)v->addr);
            if (len == 0 || len > rest) len = rest;
            break;
        }
    pthread_mutex_unlock(&views_lock);
    uintptr_t page = (uintptr_t)sysconf(_SC_PAGESIZE);
    uintptr_t start = (uintptr_t)addr & ~(page - 1);
    if (msync((void *)start, len + ((uintptr_t)addr - start), MS_SYNC) != 0) { fail(); return 0; }
    last_error = 0;
    return 1;
}

int32_t CloseHandle(void *h)
{
    if (!h || h == INVALID_HANDLE) { last_error = ERROR_INVALID_HANDLE; return 0; }
    handle *hd = h;
    close(hd->fd);
    if (hd->shm_name) {
        shm_unlink(hd->shm_name);
        free(hd->shm_name);
    }
    free(hd);
    last_error = 0;
    return 1;
}

int32_t GetLastError(void)
{
    return last_error;
}
