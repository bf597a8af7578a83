/* Stand-in for kernel32.dll's WritePrivateProfileStringW and GetPrivateProfileStringW: a small
 * INI reader and writer on real files ([section] lines and key=value lines, names matched
 * without regard to case). Strings arrive as UTF-16; the path may hold Windows backslashes,
 * which are read as '/'. Lines are written with CRLF, as the real functions do. */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef uint16_t wchar16;

/* UTF-16 to a new UTF-8 string (NULL stays NULL). */
static char *to_utf8(const wchar16 *w)
{
	size_t n = 0, o = 0;
	char *s;
	if (!w)
		return NULL;
	while (w[n])
		n++;
	s = malloc(n * 3 + 1);
	for (size_t i = 0; i < n; i++) {
		uint32_t c = w[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
		if (c < 0x80)
			s[o++] = c;
		else if (c < 0x800)
			s[o++] = 0xC0 | c >> 6, s[o++] = 0x80 | (c & 0x3F);
		else if (c < 0x10000)
			s[o++] = 0xE0 | c >> 12, s[o++] = 0x80 | (c >> 6 & 0x3F), s[o++] = 0x80 | (c & 0x3F);
		else
			s[o++] = 0xF0 | c >> 18, s[o++] = 0x80 | (c >> 12 & 0x3F),
			s[o++] = 0x80 | (c >> 6 & 0x3F), s[o++] = 0x80 | (c & 0x3F);
	}
	s[o] = 0;
	return s;
}

static char *path_of(const wchar16 *w)
{
	char *p = to_utf8(w);
	for (char *c = p; c && *c; c++)
		if (*c == '\\')
			*c = '/';
	return p;
}

/* Reads the whole file; returns "" (allocated) when it does not exist. */
static char *slurp(const char *path)
{
	FILE *f = fopen(path, "rb");
	long n = 0;
	char *s;
	if (f && fseek(f, 0, SEEK_END) == 0)
		n = ftell(f), rewind(f);
	s = malloc(n + 1);
	n = f ? (long)fread(s, 1, n, f) : 0;
	s[n] = 0;
	if (f)
		fclose(f);
	return s;
}

/* Trims the span [*b, *e) of white space. */
static void trim(const char **b, const char **e)
{
	while (*b < *e && isspace((unsigned char)**b))
		(*b)++;
	while (*e > *b && isspace((unsigned char)(*e)[-1]))
		(*e)--;
}

static int same(const char *b, const char *e, const char *name)
{
	size_t n = strlen(name);
	return (size_t)(e - b) == n && strncasecmp(b, name, n) == 0;
}

/* Finds key in section. On return *sec_end points past the section's last line (or is NULL when
 * the section is missing); returns the key's line and sets *val and *val_end, or NULL. */
static const char *lookup(const char *s, const char *section, const char *key,
	const char **sec_end, const char **val, const char **val_end)
{
	int in = 0;
	*sec_end = NULL;
	for (const char *l = s; *l; ) {
		const char *nl = strchr(l, '\n');
		const char *next = nl ? nl + 1 : l + strlen(l);
		const char *b = l, *e = nl ? nl : next;
		trim(&b, &e);
		if (b < e && *b == '[') {
			const char *cb = b + 1, *ce = e;
			if (ce > cb && ce[-1] == ']')
				ce--;
			trim(&cb, &ce);
			in = same(cb, ce, section);
			if (in)
				*sec_end = next;
		} else if (in) {
			const char *eq = b < e ? memchr(b, '=', (size_t)(e - b)) : NULL;
			if (b < e)
				*sec_end = next;
			if (eq) {
				const char *kb = b, *ke = eq;
				trim(&kb, &ke);
				if (same(kb, ke, key)) {
					*val = eq + 1, *val_end = e;
					trim(val, val_end);
					return l;
				}
			}
		}
		l = next;
	}
	return NULL;
}

int64_t WritePrivateProfileStringW(const wchar16 *wsection, const wchar16 *wkey, const wchar16 *wval,
	const wchar16 *wpath)
{
	char *section = to_utf8(wsection), *key = to_utf8(wkey), *val = to_utf8(wval);
	char *path = path_of(wpath);
	char *s, *out;
	const char *sec_end, *vb, *ve, *line;
	int ok = 0;
	FILE *f;
	if (!section || !key || !val || !path)
		goto done;
	s = slurp(path);
	line = lookup(s, section, key, &sec_end, &vb, &ve);
	out = malloc(strlen(s) + strlen(section) + strlen(key) + strlen(val) + 16);
	if (line) {
		/* replace the key's line */
		const char *nl = strchr(line, '\n');
		sprintf(out, "%.*s%s=%s\r\n%s", (int)(line - s), s, key, val, nl ? nl + 1 : "");
	} else if (sec_end) {
		/* append the key at the end of its section */
		int gap = sec_end > s && sec_end[-1] != '\n';
		sprintf(out, "%.*s%s%s=%s\r\n%s", (int)(sec_end - s), s, gap ? "\r\n" : "", key, val, sec_end);
	} else {
		size_t n = strlen(s);
		int gap = n && s[n - 1] != '\n';
		sprintf(out, "%s%s[%s]\r\n%s=%s\r\n", s, gap ? "\r\n" : "", section, key, val);
	}
	f = fopen(path, "wb");
	if (f) {
		ok = fputs(out, f) >= 0;
		ok = (fclose(f) == 0) && ok;
	}
	free(out);
	free(s);
done:
	free(section), free(key), free(val), free(path);
	return ok;
}

uint32_t GetPrivateProfileStringW(const wchar16 *wsection, const wchar16 *wkey, const wchar16 *wdef,
	wchar16 *buf, uint32_t size, const wchar16 *wpath)
{
	char *section = to_utf8(wsection), *key = to_utf8(wkey), *path = path_of(wpath);
	char *s = path ? slurp(path) : NULL;
	const char *sec_end, *vb = NULL, *ve = NULL;
	uint32_t n = 0;
	if (!buf || size == 0)
		goto done;
	if (s && section && key && lookup(s, section, key, &sec_end, &vb, &ve)) {
		/* the values are ASCII or UTF-8; copy code units back as UTF-16 (BMP) */
		while (vb < ve && n + 1 < size) {
			unsigned char c = *vb++;
			uint32_t u = c;
			if (c >= 0xE0 && ve - vb >= 2)
				u = (c & 0x0F) << 12 | (vb[0] & 0x3F) << 6 | (vb[1] & 0x3F), vb += 2;
			else if (c >= 0xC0 && ve - vb >= 1)
				u = (c & 0x1F) << 6 | (vb[0] & 0x3F), vb += 1;
			buf[n++] = u;
		}
	} else if (wdef) {
		while (wdef[n] && n + 1 < size)
			buf[n] = wdef[n], n++;
	}
	buf[n] = 0;
done:
	free(section), free(key), free(path), free(s);
	return n;
}
