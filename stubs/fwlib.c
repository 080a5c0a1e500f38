/*
 * Stand-in for FANUC's FOCAS library (Fwlib32.dll / Fwlib64.dll), which can't be had here.
 * It exports the ten functions that the bindings in src/CncMachine/Focas32 and Focas64 call.
 * cnc_allclibhndl3 reads the description of a CNC stand-in over TCP (one "name=value" a line,
 * a path's values prefixed with its number, such as "1.run=3"); the other functions answer
 * from that description, for the selected path where a path applies. A value that the
 * description lacks reads 0, or spaces in a text field.
 */
#include <errno.h>
#include <netdb.h>
#include <poll.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

#define EW_OK 0
#define EW_LENGTH 2
#define EW_NUMBER 3
#define EW_PARAM 9
#define EW_PATH 11
#define EW_HANDLE (-8)
#define EW_SOCKET (-16)

/* Laid out as FocasLibBase's structures; FANUC's "long" is 32 bits. */
#pragma pack(push, 4)
typedef struct { short addinfo, max_axis; char cnc_type[2], mt_type[2], series[4], version[4], axes[2]; } ODBSYS;
typedef struct { short hdck, tmmode, aut, run, motion, mstb, emergency, alarm, edit; } ODBST;
typedef struct { short data, mdata; } ODBPRO;
typedef struct { int32_t data; short dec, unit, disp; char name, suff; } SPEEDELM;
typedef struct { SPEEDELM actf, acts; } ODBSPEED;
typedef struct { short type_a, type_d, datano_s, datano_e; unsigned char cdata[]; } IODBPMC0;
typedef struct { short datano, dummy; int32_t mcr_val; short dec_val; } ODBM;
#pragma pack(pop)

#define HANDLES 16

/* Handle h stands for description[h - 1] and its selected path. */
static char *description[HANDLES];
static short selected_path[HANDLES];

static int is_open(unsigned short h)
{
    return h >= 1 && h <= HANDLES && description[h - 1] != NULL;
}

/* The text after "name=" (or "<path>.name=") on its line of the description, or NULL. */
static const char *value(unsigned short h, int of_path, const char *name)
{
    char key[64];
    size_t n = of_path ? (size_t)snprintf(key, sizeof key, "%d.%s=", selected_path[h - 1], name)
                       : (size_t)snprintf(key, sizeof key, "%s=", name);
    for (const char *line = description[h - 1]; line != NULL; line = strchr(line, '\n'), line = line ? line + 1 : NULL)
        if (strncmp(line, key, n) == 0)
            return line + n;
    return NULL;
}

/* The first number of a value, or with second set the number after it. */
static long number(unsigned short h, int of_path, const char *name, int second)
{
    const char *text = value(h, of_path, name);
    char *end;
    long first;
    if (text == NULL)
        return 0;
    first = strtol(text, &end, 10);
    return second ? strtol(end, NULL, 10) : first;
}

/* A text field of the system information, exactly as the description holds it. */
static void text_field(unsigned short h, const char *name, char *field, size_t size)
{
    const char *text = value(h, 0, name);
    for (size_t i = 0; i < size; i++)
        field[i] = text != NULL && *text != '\0' && *text != '\n' ? *text++ : ' ';
}

/* Waits at most timeout seconds until fd is ready for events. Mono's signals interrupt the wait, which goes on. */
static int ready(int fd, short events, int32_t timeout)
{
    struct pollfd wait = { .fd = fd, .events = events };
    int n;
    while ((n = poll(&wait, 1, timeout * 1000)) < 0 && errno == EINTR)
        ;
    return n == 1;
}

static int connect_to(const char *ip, unsigned short port, int32_t timeout)
{
    struct addrinfo hints = { .ai_socktype = SOCK_STREAM }, *found, *a;
    char service[8];
    int fd = -1, error;
    socklen_t size = sizeof error;
    snprintf(service, sizeof service, "%u", port);
    if (getaddrinfo(ip, service, &hints, &found) != 0)
        return -1;
    for (a = found; a != NULL && fd < 0; a = a->ai_next) {
        fd = socket(a->ai_family, a->ai_socktype | SOCK_NONBLOCK, a->ai_protocol);
        if (fd < 0)
            continue;
        if (connect(fd, a->ai_addr, a->ai_addrlen) != 0
            && (errno != EINPROGRESS || !ready(fd, POLLOUT, timeout)
                || getsockopt(fd, SOL_SOCKET, SO_ERROR, &error, &size) != 0 || error != 0)) {
            close(fd);
            fd = -1;
        }
    }
    freeaddrinfo(found);
    return fd;
}

short cnc_allclibhndl3(const char *ip, unsigned short port, int32_t timeout, unsigned short *handle)
{
    static char text[65536];
    size_t length = 0;
    ssize_t n = -1;
    int h, fd = connect_to(ip, port, timeout);
    if (fd < 0)
        return EW_SOCKET;
    /* The description ends where the CNC closes the connection (n == 0). */
    while (ready(fd, POLLIN, timeout) && (n = recv(fd, text + length, sizeof text - 1 - length, 0)) > 0)
        length += (size_t)n;
    close(fd);
    if (n != 0)
        return EW_SOCKET;
    for (h = 1; h <= HANDLES && is_open((unsigned short)h); h++)
        ;
    if (h > HANDLES)
        return EW_HANDLE;
    text[length] = '\0';
    description[h - 1] = strdup(text);
    selected_path[h - 1] = 1;
    *handle = (unsigned short)h;
    return EW_OK;
}

short cnc_freelibhndl(unsigned short h)
{
    if (!is_open(h))
        return EW_HANDLE;
    free(description[h - 1]);
    description[h - 1] = NULL;
    return EW_OK;
}

short cnc_sysinfo(unsigned short h, ODBSYS *sys)
{
    if (!is_open(h))
        return EW_HANDLE;
    sys->addinfo = (short)number(h, 0, "addinfo", 0);
    sys->max_axis = (short)number(h, 0, "max_axis", 0);
    text_field(h, "cnc_type", sys->cnc_type, sizeof sys->cnc_type);
    text_field(h, "mt_type", sys->mt_type, sizeof sys->mt_type);
    text_field(h, "series", sys->series, sizeof sys->series);
    text_field(h, "version", sys->version, sizeof sys->version);
    text_field(h, "axes", sys->axes, sizeof sys->axes);
    return EW_OK;
}

short cnc_getpath(unsigned short h, short *path_no, short *maxpath_no)
{
    if (!is_open(h))
        return EW_HANDLE;
    *path_no = selected_path[h - 1];
    *maxpath_no = (short)number(h, 0, "paths", 0);
    return EW_OK;
}

short cnc_setpath(unsigned short h, short path_no)
{
    if (!is_open(h))
        return EW_HANDLE;
    if (path_no < 1 || path_no > number(h, 0, "paths", 0))
        return EW_PATH;
    selected_path[h - 1] = path_no;
    return EW_OK;
}

short cnc_statinfo(unsigned short h, ODBST *status)
{
    static const char *names[] = { "hdck", "tmmode", "aut", "run", "motion", "mstb", "emergency", "alarm", "edit" };
    short *field = &status->hdck;
    if (!is_open(h))
        return EW_HANDLE;
    for (size_t i = 0; i < sizeof names / sizeof names[0]; i++)
        field[i] = (short)number(h, 1, names[i], 0);
    return EW_OK;
}

short cnc_rdprgnum(unsigned short h, ODBPRO *program)
{
    if (!is_open(h))
        return EW_HANDLE;
    program->data = (short)number(h, 1, "prgnum", 0);
    program->mdata = (short)number(h, 1, "mprgnum", 0);
    return EW_OK;
}

short cnc_rdspeed(unsigned short h, short type, ODBSPEED *speed)
{
    if (!is_open(h))
        return EW_HANDLE;
    memset(speed, 0, sizeof *speed);
    if (type == -1 || type == 0) {
        speed->actf.data = (int32_t)number(h, 1, "actf", 0);
        speed->actf.dec = (short)number(h, 1, "actf", 1);
    }
    if (type == -1 || type == 1) {
        speed->acts.data = (int32_t)number(h, 1, "acts", 0);
        speed->acts.dec = (short)number(h, 1, "acts", 1);
    }
    return EW_OK;
}

short pmc_rdpmcrng(unsigned short h, short adr_type, short data_type, unsigned short s_number,
                   unsigned short e_number, unsigned short length, IODBPMC0 *buf)
{
    char name[32];
    if (!is_open(h))
        return EW_HANDLE;
    if (length != 8 + (e_number - s_number + 1))
        return EW_LENGTH;
    buf->type_a = adr_type;
    buf->type_d = data_type;
    buf->datano_s = (short)s_number;
    buf->datano_e = (short)e_number;
    for (int i = 0; i <= e_number - s_number; i++) {
        snprintf(name, sizeof name, "pmc%d.%d", adr_type, s_number + i);
        buf->cdata[i] = (unsigned char)number(h, 1, name, 0);
    }
    return EW_OK;
}

short cnc_rdmacro(unsigned short h, short number_s, short number_e, ODBM *macro)
{
    char name[32];
    if (!is_open(h))
        return EW_HANDLE;
    if (number_s < 1 || number_s > 4999)
        return EW_PARAM;
    if (number_e < number_s)
        return EW_NUMBER;
    snprintf(name, sizeof name, "macro%d", number_s);
    macro->datano = number_s;
    macro->dummy = 0;
    macro->mcr_val = (int32_t)number(h, 1, name, 0);
    macro->dec_val = (short)number(h, 1, name, 1);
    return EW_OK;
}
