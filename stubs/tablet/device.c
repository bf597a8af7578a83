/* Part of the tablet stand-ins (linked into libTabletDriver.so and libtabuser32.so): reads the
 * device description, a small "key = value" file ('#' starts a comment, keys without regard to
 * case), from $TABLET_DEVICE or device.ini beside this library. The file is read again at every
 * lookup, so an edit shows at the next driver call. Values set through the driver are kept in
 * memory and win over the file. TABLET_NONE=1 says that no tablet is attached. */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include "tablet.h"

#define MAX_VALUES 64
#define MAX_HANDLERS 64

static struct { char key[32]; long value; } values[MAX_VALUES];
static int nvalues;
static uint32_t command_ids[MAX_HANDLERS], request_ids[MAX_HANDLERS];
static tab_cmd_fn command_fns[MAX_HANDLERS];
static tab_req_fn request_fns[MAX_HANDLERS];
static int ncommands, nrequests;

static const char *path(char *buf, size_t n)
{
	const char *env = getenv("TABLET_DEVICE");
	Dl_info info;
	const char *slash;
	if (env && *env)
		return env;
	if (!dladdr((void *)path, &info) || !info.dli_fname || !(slash = strrchr(info.dli_fname, '/')))
		return "device.ini";
	snprintf(buf, n, "%.*s/device.ini", (int)(slash - info.dli_fname), info.dli_fname);
	return buf;
}

/* Copies the value text of key from the description into out; 0 when there is no such line. */
static int lookup(const char *key, char *out, size_t n)
{
	char pbuf[4096], line[512];
	FILE *f = fopen(path(pbuf, sizeof pbuf), "r");
	int found = 0;
	if (!f)
		return 0;
	while (!found && fgets(line, sizeof line, f)) {
		char *p = line, *eq, *end;
		if ((end = strchr(p, '#')))
			*end = 0;
		if (!(eq = strchr(p, '=')))
			continue;
		*eq = 0;
		while (isspace((unsigned char)*p))
			p++;
		for (end = eq; end > p && isspace((unsigned char)end[-1]); )
			*--end = 0;
		if (strcasecmp(p, key))
			continue;
		for (p = eq + 1; isspace((unsigned char)*p); p++)
			;
		for (end = p + strlen(p); end > p && isspace((unsigned char)end[-1]); )
			*--end = 0;
		snprintf(out, n, "%s", p);
		found = 1;
	}
	fclose(f);
	return found;
}

static int find_value(const char *key)
{
	int i;
	for (i = 0; i < nvalues; i++)
		if (!strcasecmp(values[i].key, key))
			return i;
	return -1;
}

int tab_attached(void)
{
	const char *s = getenv("TABLET_NONE");
	return !(s && *s && strcmp(s, "0"));
}

int tab_valid(int h)
{
	return tab_attached() && h >= 1 && h <= tab_int("devices", 1);
}

int tab_has(const char *key)
{
	char v[256];
	return find_value(key) >= 0 || lookup(key, v, sizeof v);
}

long tab_int(const char *key, long def)
{
	char v[256], *end;
	long x;
	int i = find_value(key);
	if (i >= 0)
		return values[i].value;
	if (!lookup(key, v, sizeof v))
		return def;
	x = strtol(v, &end, 0);
	return end == v ? def : x;
}

int tab_list(const char *key, long *out, int max)
{
	char v[256], *p = v, *end;
	int n = 0;
	if (!lookup(key, v, sizeof v))
		return 0;
	while (n < max) {
		long x = strtol(p, &end, 0);
		if (end == p)
			break;
		out[n++] = x;
		p = end + strspn(end, " \t,");
	}
	return n;
}

const char *tab_str(const char *key, char *buf, size_t n, const char *def)
{
	if (!lookup(key, buf, n))
		snprintf(buf, n, "%s", def);
	return buf;
}

void tab_set(const char *key, long value)
{
	int i = find_value(key);
	if (i < 0 && nvalues < MAX_VALUES) {
		i = nvalues++;
		snprintf(values[i].key, sizeof values[i].key, "%s", key);
	}
	if (i >= 0)
		values[i].value = value;
}

void tab_reset(void)
{
	nvalues = 0;
}

/* Index of id among the first n ids, or n when it is not there. */
static int find(const uint32_t *ids, int n, uint32_t id)
{
	int i;
	for (i = 0; i < n && ids[i] != id; i++)
		;
	return i;
}

/* The slot of a handler for id, taken when id is new; -1 when the table is full. */
static int claim(uint32_t *ids, int *n, uint32_t id)
{
	int i = find(ids, *n, id);
	if (i == MAX_HANDLERS)
		return -1;
	ids[i] = id;
	if (i == *n)
		(*n)++;
	return i;
}

void tab_add_command(uint32_t type, tab_cmd_fn fn)
{
	int i = claim(command_ids, &ncommands, type);
	if (i >= 0)
		command_fns[i] = fn;
}

/* Command 0 asks whether command (uintptr_t)data is known; an unknown command gives 0. */
int tab_command(int h, uint32_t type, void *data, void *data2)
{
	int i;
	if (!tab_valid(h))
		return 0;
	i = find(command_ids, ncommands, type ? type : (uint32_t)(uintptr_t)data);
	if (i == ncommands)
		return 0;
	return type ? command_fns[i](h, type, data, data2) : 1;
}

void tab_add_request(uint32_t req, tab_req_fn fn)
{
	int i = claim(request_ids, &nrequests, req);
	if (i >= 0)
		request_fns[i] = fn;
}

uint16_t tab_request(uint32_t req, void *a, void *b)
{
	int i;
	if (!tab_attached())
		return 0;
	i = find(request_ids, nrequests, req);
	return i < nrequests ? request_fns[i](req, a, b) : 0;
}
