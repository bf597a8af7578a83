/* Shared by the tablet stand-ins (driver library, kernel32 and user32 stand-ins): the device
 * description and the run-time values, and the command and system-request tables of the driver.
 * Design and field list: see the top of driver.c and device.ini. */
#ifndef TABLET_STANDIN_H
#define TABLET_STANDIN_H
#include <stddef.h>
#include <stdint.h>

#define TAB_EXPORT __attribute__((visibility("default")))

typedef struct { int32_t left, top, right, bottom; } RECT;

/* Driver command (TabletCommand / TabletCommandEx): data2 is NULL for TabletCommand. */
typedef int (*tab_cmd_fn)(int h, uint32_t type, void *data, void *data2);
void tab_add_command(uint32_t type, tab_cmd_fn fn);
int tab_command(int h, uint32_t type, void *data, void *data2);
/* System request 257..270 (TabletSysRequest). */
typedef uint16_t (*tab_req_fn)(uint32_t req, void *a, void *b);
void tab_add_request(uint32_t req, tab_req_fn fn);
uint16_t tab_request(uint32_t req, void *a, void *b);

int tab_attached(void);                   /* 0 when TABLET_NONE is set */
int tab_valid(int h);                     /* attached and 1 <= h <= device count */
int tab_has(const char *key);             /* a run-time value or a description line exists */
long tab_int(const char *key, long def);  /* run-time value, else description, else def */
int tab_list(const char *key, long *out, int max); /* "a, b, c" from the description -> count */
const char *tab_str(const char *key, char *buf, size_t n, const char *def);
void tab_set(const char *key, long value);/* run-time value, kept in memory */
void tab_reset(void);                     /* forget every run-time value */
#endif
