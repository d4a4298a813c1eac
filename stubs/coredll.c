/*
 * Stand-in for CoreDll.DLL, the system library of the Windows CE device, which this machine does
 * not have. The build file compiles it into CoreDll.DLL beside ScheduleReset.exe, where Mono's
 * DllImport finds it. Only the calls the program makes are here. Power, sound and the
 * notification store are the device's: they print what the device would do and succeed. The
 * process calls do real work on this machine, with the process id as the handle.
 * Mono passes strings as UTF-8 char*; a LongBool is a 4-byte int.
 */
#include <errno.h>
#include <signal.h>
#include <spawn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>
#include <time.h>

#define POWER_STATE_ON 0x00010000
#define POWER_STATE_RESET 0x00800000
#define SEE_MASK_NOCLOSEPROCESS 0x00000040
#define WAIT_OBJECT_0 0
#define WAIT_TIMEOUT 0x102

extern char **environ;

typedef struct {
    intptr_t hProcess, hThread;
    int dwProcessID, dwThreadID;
} PROCESS_INFORMATION;

typedef struct {
    int cbSize;
    unsigned fMask;
    void *hwnd;
    const char *lpVerb, *lpFile, *lpParameters, *lpDirectory;
    int nShow;
    void *hInstApp, *lpIDList;
    const char *lpClass;
    void *hkeyClass;
    unsigned dwHotKey;
    void *hIcon;
    intptr_t hProcess;
} SHELLEXECUTEINFO;

int SetSystemPowerState(const char *state, unsigned flags, unsigned options)
{
    printf("CoreDll: power state %s (flags 0x%08x)\n",
           flags & POWER_STATE_RESET ? "reset" : flags & POWER_STATE_ON ? "on" : "unchanged", flags);
    fflush(stdout);
    return 1;
}

int PlaySoundW(const char *name, void *module, unsigned flags)
{
    printf("CoreDll: play sound %s\n", name ? name : "");
    fflush(stdout);
    return 1;
}

/* time is a SYSTEMTIME: year, month, day of week, day, hour, minute, second, milliseconds. */
int CeRunAppAtTime(const char *app, const unsigned char *time)
{
    unsigned short t[8];
    if (time == NULL) {
        printf("CoreDll: booking of %s cleared\n", app);
    } else {
        memcpy(t, time, sizeof t);
        printf("CoreDll: %s booked at %04u-%02u-%02u %02u:%02u:%02u\n", app, t[0], t[1], t[3], t[4], t[5], t[6]);
    }
    fflush(stdout);
    return 1;
}

/* Starts file with the arguments of line, split at spaces, double quotes keeping a part
 * together. Answers the process id, or 0 when the file cannot be run. */
static intptr_t spawn(const char *file, const char *line, int search)
{
    size_t n = line ? strlen(line) : 0;
    char *buf = malloc(n + 1), *out = buf, **argv = calloc(n / 2 + 3, sizeof *argv);
    const char *p = line ? line : "";
    int argc = 0, quoted, err;
    pid_t pid;
    argv[argc++] = (char *)file;
    while (*p) {
        if (*p == ' ') {
            p++;
            continue;
        }
        argv[argc++] = out;
        for (quoted = 0; *p && (quoted || *p != ' '); p++)
            if (*p == '"')
                quoted = !quoted;
            else
                *out++ = *p;
        *out++ = 0;
    }
    err = (search ? posix_spawnp : posix_spawn)(&pid, file, NULL, NULL, argv, environ);
    free(buf);
    free(argv);
    return err ? 0 : pid;
}

int CreateProcess(const char *image, const char *cmdline, void *process, void *thread, int inherit,
                  int create, void *env, void *curdir, void *startinfo, PROCESS_INFORMATION *pi)
{
    intptr_t h = spawn(image, cmdline, 1);
    memset(pi, 0, sizeof *pi);
    pi->hProcess = h;
    pi->dwProcessID = (int)h;
    return h != 0;
}

int ShellExecuteEx(SHELLEXECUTEINFO *info)
{
    size_t n = strlen(info->lpFile);
    int quoted = n >= 2 && info->lpFile[0] == '"' && info->lpFile[n - 1] == '"';
    char *file = strndup(info->lpFile + quoted, n - 2 * quoted);
    intptr_t h = spawn(file, info->lpParameters, 0);
    free(file);
    if (info->fMask & SEE_MASK_NOCLOSEPROCESS)
        info->hProcess = h;
    return h != 0;
}

/* A negative ms waits without end. */
int WaitForSingleObject(intptr_t h, int ms)
{
    struct timespec start, now;
    clock_gettime(CLOCK_MONOTONIC, &start);
    for (;;) {
        pid_t r = waitpid((pid_t)h, NULL, WNOHANG);
        if (r == (pid_t)h || (r < 0 && errno == ECHILD))
            return WAIT_OBJECT_0;
        clock_gettime(CLOCK_MONOTONIC, &now);
        if (ms >= 0 && (now.tv_sec - start.tv_sec) * 1000 + (now.tv_nsec - start.tv_nsec) / 1000000 >= ms)
            return WAIT_TIMEOUT;
        nanosleep(&(struct timespec){0, 10000000}, NULL);
    }
}

int TerminateProcess(intptr_t h, int code)
{
    if (kill((pid_t)h, SIGKILL) != 0)
        return 0;
    waitpid((pid_t)h, NULL, 0);
    return 1;
}

int CloseHandle(intptr_t h)
{
    if (h <= 0)
        return 0;
    waitpid((pid_t)h, NULL, WNOHANG);
    return 1;
}
