/*
 * Stand-in for the Windows system libraries that the tray program calls through P/Invoke
 * (wtsapi32, user32, iphlpapi, wintrust, shell32: parts of Windows, which this machine lacks).
 * Mono loads it in their place (<dllmap> in the program's config). Each function does the plain
 * real thing on this machine:
 * - wtsapi32: the session is this machine's console session, its user the one running the program;
 * - user32: the top-level windows of the X display ($DISPLAY) whose client is the process
 *   (X-Resource extension); not a remote session;
 * - iphlpapi: the IPv4 TCP and UDP tables of /proc/net with the owning processes;
 * - wintrust: a file here carries no Authenticode signature;
 * - shell32: a delete with undo moves the file to this user's trash (freedesktop layout).
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <pwd.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/extensions/XRes.h>

/* ---- wtsapi32 ---- */

enum { WTSSessionId = 4, WTSUserName = 5, WTSWinStationName = 6, WTSDomainName = 7, WTSClientName = 10,
       WTSClientAddress = 14, WTSClientProtocolType = 16 };

/* The answer to an information class: text (ANSI, or UTF-16 when wide) or a zeroed value of its size
   (session id 0, client address of family AF_UNSPEC and no address, protocol type 0: the console). */
static int query_session(int info_class, int wide, void **buffer, uint32_t *bytes)
{
    char text[256] = "";
    unsigned char *out;
    size_t size = 0, i;
    struct passwd *user;
    switch (info_class) {
    case WTSSessionId: size = 4; break;
    case WTSClientAddress: size = 24; break;
    case WTSClientProtocolType: size = 2; break;
    case WTSUserName:
        user = getpwuid(getuid());
        snprintf(text, sizeof text, "%s", user ? user->pw_name : "");
        break;
    case WTSWinStationName: strcpy(text, "Console"); break;
    case WTSDomainName:
    case WTSClientName: gethostname(text, sizeof text - 1); break;
    default:
        errno = EINVAL;
        return 0;
    }
    if (!size)
        size = (strlen(text) + 1) * (wide ? 2 : 1);
    if (!(out = calloc(1, size)))
        return 0;
    for (i = 0; text[i]; i++)
        out[wide ? i * 2 : i] = (unsigned char)text[i];
    *buffer = out;
    *bytes = (uint32_t)size;
    return 1;
}

int WTSQuerySessionInformation(void *server, int session, int info_class, void **buffer, uint32_t *bytes)
{
    return query_session(info_class, 0, buffer, bytes);
}

int WTSQuerySessionInformationW(void *server, int session, int info_class, void **buffer, intptr_t *bytes)
{
    uint32_t size = 0;
    int ok = query_session(info_class, 1, buffer, &size);
    *bytes = size;
    return ok;
}

void WTSFreeMemory(void *memory)
{
    free(memory);
}

/* ---- user32 ---- */

int GetSystemMetrics(int index)
{
    return 0; /* SM_REMOTESESSION and all others: not a remote session */
}

typedef int (*EnumThreadDelegate)(intptr_t window, intptr_t parameter);

/* A window may go while it is read: its errors are ignored, not left to Xlib's handler, which ends
   the process; the program's own handler comes back afterwards. */
static XErrorHandler previous_handler;

static int ignore_error(Display *display, XErrorEvent *error)
{
    return 0;
}

static Display *open_display(void)
{
    Display *display = XOpenDisplay(NULL);
    if (display)
        previous_handler = XSetErrorHandler(ignore_error);
    return display;
}

static void close_display(Display *display)
{
    XSync(display, False);
    XSetErrorHandler(previous_handler);
    XCloseDisplay(display);
}

/* The process whose main thread this is, or 0 for any other thread. */
static pid_t main_thread_process(int thread)
{
    char path[64], line[256];
    FILE *status;
    pid_t process = 0;
    snprintf(path, sizeof path, "/proc/%d/status", thread);
    if (!(status = fopen(path, "r")))
        return 0;
    while (fgets(line, sizeof line, status))
        if (sscanf(line, "Tgid: %d", &process) == 1)
            break;
    fclose(status);
    return process == thread ? process : 0;
}

int EnumThreadWindows(int thread, EnumThreadDelegate callback, intptr_t parameter)
{
    pid_t process = main_thread_process(thread);
    Display *display;
    Window root, parent, *children = NULL;
    unsigned int count, i;
    if (!process || !(display = open_display()))
        return 0;
    if (XQueryTree(display, DefaultRootWindow(display), &root, &parent, &children, &count)) {
        for (i = 0; i < count; i++) {
            XResClientIdSpec spec = { children[i], XRES_CLIENT_ID_PID_MASK };
            XResClientIdValue *values = NULL;
            long ids = 0, j;
            pid_t owner = -1;
            if (XResQueryClientIds(display, 1, &spec, &ids, &values) == Success) {
                for (j = 0; j < ids; j++)
                    if (XResGetClientIdType(&values[j]) == XRES_CLIENT_ID_PID)
                        owner = XResGetClientPid(&values[j]);
                XResClientIdsDestroy(ids, values);
            }
            if (owner == process && !callback((intptr_t)children[i], parameter))
                break;
        }
        XFree(children);
    }
    close_display(display);
    return 1;
}

int IsWindowVisible(int window)
{
    Display *display = open_display();
    XWindowAttributes attributes;
    int visible = 0;
    if (!display)
        return 0;
    if (XGetWindowAttributes(display, (Window)(uint32_t)window, &attributes))
        visible = attributes.map_state == IsViewable;
    close_display(display);
    return visible;
}

/* Copies the window's name (_NET_WM_NAME, else WM_NAME) as UTF-16; returns its length. */
int GetWindowText(int window, uint16_t *text, int max_count)
{
    Display *display = open_display();
    XTextProperty property;
    unsigned char *name;
    int length = 0;
    if (max_count > 0)
        text[0] = 0;
    if (!display)
        return 0;
    if ((XGetTextProperty(display, (Window)(uint32_t)window, &property, XInternAtom(display, "_NET_WM_NAME", False)) && property.value)
        || (XGetWMName(display, (Window)(uint32_t)window, &property) && property.value)) {
        /* UTF-8 to UTF-16 (characters of the basic plane) */
        for (name = property.value; *name && length < max_count - 1; length++) {
            unsigned int c = *name++;
            if (c >= 0xE0 && name[0] && name[1]) { c = ((c & 0x0F) << 12) | ((name[0] & 0x3F) << 6) | (name[1] & 0x3F); name += 2; }
            else if (c >= 0xC0 && name[0]) { c = ((c & 0x1F) << 6) | (name[0] & 0x3F); name++; }
            text[length] = (uint16_t)c;
        }
        text[length] = 0;
        XFree(property.value);
    }
    close_display(display);
    return length;
}

/* ---- iphlpapi ---- */

/* The process that holds the socket with this inode, or 0. */
static int socket_owner(unsigned long inode)
{
    char wanted[64], path[300], link[64];
    DIR *processes = opendir("/proc"), *fds;
    struct dirent *process, *fd;
    int owner = 0;
    ssize_t n;
    snprintf(wanted, sizeof wanted, "socket:[%lu]", inode);
    while (processes && !owner && (process = readdir(processes))) {
        if (process->d_name[0] < '0' || process->d_name[0] > '9')
            continue;
        snprintf(path, sizeof path, "/proc/%s/fd", process->d_name);
        if (!(fds = opendir(path)))
            continue;
        while (!owner && (fd = readdir(fds))) {
            snprintf(path, sizeof path, "/proc/%s/fd/%s", process->d_name, fd->d_name);
            if ((n = readlink(path, link, sizeof link - 1)) > 0) {
                link[n] = 0;
                if (!strcmp(link, wanted))
                    owner = atoi(process->d_name);
            }
        }
        closedir(fds);
    }
    if (processes)
        closedir(processes);
    return owner;
}

/* Fills the table (a row count, then rows of tcp ? 6 : 3 values) from /proc/net/tcp or udp. */
static int read_table(const char *file, int tcp, uint32_t *table, int *size)
{
    /* /proc/net state numbers to MIB_TCP_STATE: ESTABLISHED 5, SYN_SENT 3, SYN_RCVD 4, FIN_WAIT1 6,
       FIN_WAIT2 7, TIME_WAIT 11, CLOSED 1, CLOSE_WAIT 8, LAST_ACK 10, LISTEN 2, CLOSING 9 */
    static const uint32_t states[] = { 1, 5, 3, 4, 6, 7, 11, 1, 8, 10, 2, 9 };
    int columns = tcp ? 6 : 3, rows = 0, needed;
    uint32_t *row;
    char line[512];
    unsigned int local, local_port, remote, remote_port, state;
    unsigned long inode;
    FILE *in = fopen(file, "r");
    if (!in)
        return 2; /* ERROR_FILE_NOT_FOUND */
    while (fgets(line, sizeof line, in))
        rows++;
    rows = rows > 0 ? rows - 1 : 0;
    needed = 4 + rows * columns * 4;
    if (!table || *size < needed) {
        fclose(in);
        *size = needed;
        return 122; /* ERROR_INSUFFICIENT_BUFFER */
    }
    rewind(in);
    fgets(line, sizeof line, in);
    rows = 0;
    while (fgets(line, sizeof line, in)
           && sscanf(line, " %*d: %x:%x %x:%x %x %*s %*s %*s %*s %*s %lu", &local, &local_port, &remote, &remote_port, &state, &inode) == 6
           && 4 + (rows + 1) * columns * 4 <= *size) {
        row = table + 1 + rows++ * columns;
        /* addresses as /proc prints them are already in network order; ports go to network order */
        if (tcp) {
            row[0] = state < sizeof states / sizeof states[0] ? states[state] : 12;
            row[1] = local; row[2] = ((local_port & 0xFF) << 8) | (local_port >> 8);
            row[3] = remote; row[4] = ((remote_port & 0xFF) << 8) | (remote_port >> 8);
            row[5] = socket_owner(inode);
        } else {
            row[0] = local; row[1] = ((local_port & 0xFF) << 8) | (local_port >> 8);
            row[2] = socket_owner(inode);
        }
    }
    fclose(in);
    table[0] = rows;
    return 0;
}

int GetExtendedTcpTable(void *table, int *size, int sort, int ip_version, int table_class, int reserved)
{
    return read_table("/proc/net/tcp", 1, table, size);
}

int GetExtendedUdpTable(void *table, int *size, int sort, int ip_version, int table_class, int reserved)
{
    return read_table("/proc/net/udp", 0, table, size);
}

/* ---- wintrust ---- */

uint32_t WinVerifyTrust(void *window, void *action, void *data)
{
    return 0x800B0100u; /* TRUST_E_NOSIGNATURE */
}

/* ---- shell32 ---- */

typedef struct {
    void *hwnd;
    int wFunc;
    const char *pFrom;
    const char *pTo;
    short fFlags;
    int fAnyOperationsAborted;
    void *hNameMappings;
    const char *lpszProgressTitle;
} SHFILEOPSTRUCT;

enum { FO_DELETE = 3, FOF_ALLOWUNDO = 0x40 };

/* Moves the file into the trash folder with its .trashinfo; 0 when it is there. */
static int move_to_trash(const char *path)
{
    char trash[4096], target[4352], info[4352], full[4096], date[32];
    const char *data = getenv("XDG_DATA_HOME"), *name = strrchr(path, '/');
    const unsigned char *c;
    struct passwd *user = getpwuid(getuid());
    time_t now = time(NULL);
    FILE *out;
    int n;
    if (!realpath(path, full))
        return 2;
    name = name ? name + 1 : path;
    if (data && *data)
        snprintf(trash, sizeof trash, "%s/Trash", data);
    else
        snprintf(trash, sizeof trash, "%s/.local/share/Trash", getenv("HOME") ? getenv("HOME") : user->pw_dir);
    snprintf(target, sizeof target, "%s/files", trash);
    mkdir(trash, 0700); mkdir(target, 0700);
    snprintf(info, sizeof info, "%s/info", trash);
    mkdir(info, 0700);
    for (n = 1; ; n++) { /* a free name: "name", then "name.2", ... */
        if (n == 1) snprintf(info, sizeof info, "%s/info/%s.trashinfo", trash, name);
        else snprintf(info, sizeof info, "%s/info/%s.%d.trashinfo", trash, name, n);
        if ((out = fopen(info, "wx")))
            break;
        if (errno != EEXIST)
            return 5;
    }
    if (n == 1) snprintf(target, sizeof target, "%s/files/%s", trash, name);
    else snprintf(target, sizeof target, "%s/files/%s.%d", trash, name, n);
    strftime(date, sizeof date, "%Y-%m-%dT%H:%M:%S", localtime(&now));
    fputs("[Trash Info]\nPath=", out);
    for (c = (const unsigned char *)full; *c; c++)
        if ((*c >= 'a' && *c <= 'z') || (*c >= 'A' && *c <= 'Z') || (*c >= '0' && *c <= '9') || strchr("/-_.~", *c))
            fputc(*c, out);
        else
            fprintf(out, "%%%02X", *c);
    fprintf(out, "\nDeletionDate=%s\n", date);
    fclose(out);
    if (rename(full, target) != 0) {
        unlink(info);
        return 5;
    }
    return 0;
}

int SHFileOperation(SHFILEOPSTRUCT *operation)
{
    char path[4096];
    const char *from = operation->pFrom;
    size_t i;
    if (operation->wFunc != FO_DELETE || !from)
        return 0x78; /* ERROR_CALL_NOT_IMPLEMENTED */
    /* the first path of the list, UTF-16 (Windows' Unicode marshalling) or UTF-8 (Mono's) */
    if (from[0] && !from[1]) {
        for (i = 0; i < sizeof path - 1 && (from[i * 2] || from[i * 2 + 1]); i++)
            path[i] = from[i * 2];
        path[i] = 0;
    } else {
        snprintf(path, sizeof path, "%s", from);
    }
    if (operation->fFlags & FOF_ALLOWUNDO)
        return move_to_trash(path);
    return remove(path) == 0 ? 0 : 2;
}
