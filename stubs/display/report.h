/* Shared by the display stand-ins: writes one report line to stderr and, when the
 * environment variable DISPLAY_STUB_LOG names a file, appends it there too. */
#ifndef DISPLAY_STUB_REPORT_H
#define DISPLAY_STUB_REPORT_H
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>

static void report(const char *fmt, ...)
{
	va_list ap;
	const char *path = getenv("DISPLAY_STUB_LOG");
	va_start(ap, fmt);
	vfprintf(stderr, fmt, ap);
	va_end(ap);
	fputc('\n', stderr);
	if (path && *path) {
		FILE *f = fopen(path, "a");
		if (f) {
			va_start(ap, fmt);
			vfprintf(f, fmt, ap);
			va_end(ap);
			fputc('\n', f);
			fclose(f);
		}
	}
}
#endif
