/* Stand-in for the pen display's helper DLL PeldaliaDxva2.dll (..\x64\ and ..\x86\), which
 * finds the display and reads/writes its MCCS VCP codes over the display's control channel.
 * This one models a single attached display with a VCP table (current and maximum value per
 * code); VCP 0x04 restores the factory values. Each set it receives is reported (report.h).
 * Set PELDALIA_NO_DISPLAY=1 to model a machine with no such display attached. */
#include <stdint.h>
#include <string.h>
#include "report.h"

typedef struct { uint8_t code; uint32_t cur, max; } vcp_t;

/* Factory values of the modelled display: luminance, contrast, colour preset (5 = 6500K,
 * 8 = 9300K, 11 = user 1), and the red, green and blue video gains. */
static const vcp_t factory[] = {
	{ 0x10, 80, 100 }, { 0x12, 50, 100 }, { 0x14, 5, 13 },
	{ 0x16, 50, 100 }, { 0x18, 50, 100 }, { 0x1A, 50, 100 },
};
#define NCODES (sizeof factory / sizeof factory[0])
static vcp_t table[NCODES];
static int loaded;

static int attached(void)
{
	const char *s = getenv("PELDALIA_NO_DISPLAY");
	return !(s && *s && strcmp(s, "0") != 0);
}

static void restore(void)
{
	memcpy(table, factory, sizeof table);
	loaded = 1;
}

static vcp_t *find(uint8_t code)
{
	size_t i;
	if (!loaded)
		restore();
	for (i = 0; i < NCODES; i++)
		if (table[i].code == code)
			return &table[i];
	return NULL;
}

/* Name of the first display found, or NULL when there is none. */
const char *selectPeldaliaScreen(void)
{
	return attached() ? "Taldetra Screen" : NULL;
}

int PeldaliaGetVCPFeatureAndVCPFeatureReply(uint8_t code, uint32_t *cur, uint32_t *max)
{
	vcp_t *v = attached() ? find(code) : NULL;
	if (!v)
		return 0;
	*cur = v->cur;
	*max = v->max;
	return 1;
}

int PeldaliaSetVCPFeature(uint8_t code, uint32_t value)
{
	vcp_t *v;
	if (!attached()) {
		report("PeldaliaDxva2: set VCP 0x%02X = %u refused: no display", code, value);
		return 0;
	}
	if (code == 0x04) {
		if (value == 0)
			return 0;
		restore();
		report("PeldaliaDxva2: set VCP 0x04 = %u: factory values restored", value);
		return 1;
	}
	v = find(code);
	if (!v || value > v->max) {
		report("PeldaliaDxva2: set VCP 0x%02X = %u refused", code, value);
		return 0;
	}
	v->cur = value;
	report("PeldaliaDxva2: set VCP 0x%02X = %u", code, value);
	return 1;
}
