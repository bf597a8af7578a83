/* Stand-in for kernel32.dll's LoadLibraryW, GetProcAddress and FreeLibrary as the bridge loads its
 * driver library: dlopen/dlsym/dlclose; and MulDiv. LoadLibraryW("X.dll") opens libX.so from this library's
 * folder, else through the normal search; for "TabletDriver.dll" $TABLET_DRIVER, when set, names
 * the file to open instead. Strings arrive as UTF-16 (names are ASCII). */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include "tablet.h"

TAB_EXPORT void *LoadLibraryW(const uint16_t *name)
{
	char path[4096], base[256], *slash, *env = getenv("TABLET_DRIVER");
	size_t i, n = 0;
	const uint16_t *p = name;
	Dl_info info;
	void *h;
	if (!name)
		return NULL;
	for (i = 0; name[i]; i++)
		if (name[i] == '\\' || name[i] == '/')
			p = name + i + 1;
	for (; *p && n < sizeof base - 1; p++)
		base[n++] = *p < 128 ? (char)*p : '_';
	base[n] = 0;
	if (!strcasecmp(base, "TabletDriver.dll") && env && *env)
		return dlopen(env, RTLD_NOW | RTLD_LOCAL);
	if (n > 4 && !strcasecmp(base + n - 4, ".dll"))
		base[n - 4] = 0;
	if (dladdr((void *)LoadLibraryW, &info) && info.dli_fname && (slash = strrchr(info.dli_fname, '/'))) {
		snprintf(path, sizeof path, "%.*s/lib%s.so", (int)(slash - info.dli_fname), info.dli_fname, base);
		if ((h = dlopen(path, RTLD_NOW | RTLD_LOCAL)))
			return h;
	}
	snprintf(path, sizeof path, "lib%s.so", base);
	return dlopen(path, RTLD_NOW | RTLD_LOCAL);
}

TAB_EXPORT void *GetProcAddress(void *module, const char *name)
{
	return module && name ? dlsym(module, name) : NULL;
}

TAB_EXPORT int FreeLibrary(void *module)
{
	return module && dlclose(module) == 0;
}

/* number * numerator / denominator with a 64-bit product, rounded half away from zero; -1 for a
 * zero denominator or a result outside 32 bits. */
TAB_EXPORT int MulDiv(int number, int numerator, int denominator)
{
	int64_t p = (int64_t)number * numerator, d = denominator, q;
	if (!d)
		return -1;
	q = ((p < 0 ? -p : p) + (d < 0 ? -d : d) / 2) / (d < 0 ? -d : d);
	q = (p < 0) != (d < 0) ? -q : q;
	return q > INT32_MAX || q < INT32_MIN ? -1 : (int)q;
}
