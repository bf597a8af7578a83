/* Stand-in for the tablet driver library TabletDriver.dll (built as libTabletDriver.so): the 23
 * entry points that the bridge's CLibInfo slots hold (slot order in Module1.Device.cs), answering
 * as the one pen tablet of the device description (device.c, device.ini) would. Devices have the
 * handles 1..devices. Blocks are filled field by field at the bridge's offsets (x86 layout of
 * CDevice: tablet info at +8, hardware info at +960, key tables at +1016), other bytes are left
 * alone. Commands (TabletCommand, TabletCommandEx) and system requests (TabletSysRequest) go
 * through the tables of device.c; cmd_calib.c adds the calibration commands. */
#include <stdio.h>
#include <string.h>
#include "tablet.h"

#define U8(p, o) (*(uint8_t *)((char *)(p) + (o)))
#define U16(p, o) (*(uint16_t *)((char *)(p) + (o)))
#define I16(p, o) (*(int16_t *)((char *)(p) + (o)))
#define I32(p, o) (*(int32_t *)((char *)(p) + (o)))

#define KEY_MAX 160   /* records in the key table (CDevice +1020..+4220) */
#define EXTRA_MAX 128 /* records in the extra table (CDevice +4224..+6784) */

TAB_EXPORT void TabletReset(int h)
{
	if (tab_valid(h))
		tab_reset();
}

/* Tablet info block: +12 max pressure, +14 resolution, +22 express-key count, +24 type,
 * +48/+52 physical size, +58 slider, +59 bit 7 pro, +76.. pen-button functions, +118 pressure origin. */
TAB_EXPORT int TabletGetInfo(int h, void *ti)
{
	long fn[8];
	int i, n;
	if (!tab_valid(h) || !ti)
		return 0;
	I32(ti, 0) = 152;
	I32(ti, 4) = h;
	U16(ti, 12) = (uint16_t)tab_int("max_pressure", 8191);
	U16(ti, 14) = (uint16_t)tab_int("resolution", 2540);
	U8(ti, 22) = (uint8_t)tab_int("express_keys", 0);
	U8(ti, 24) = (uint8_t)tab_int("type", 2);
	I32(ti, 48) = (int32_t)tab_int("size_x", tab_int("range_x", 0));
	I32(ti, 52) = (int32_t)tab_int("size_y", tab_int("range_y", 0));
	U8(ti, 58) = tab_int("slider", 0) != 0;
	U8(ti, 59) = tab_int("pro", 0) ? 0x80 : 0;
	n = tab_list("pen_functions", fn, 8);
	for (i = 0; i < n; i++)
		U8(ti, 76 + i) = (uint8_t)fn[i];
	U16(ti, 118) = (uint16_t)tab_int("pressure_origin", 0);
	return 1;
}

/* Keeps the pressure origin that the bridge wrote into the block. */
TAB_EXPORT int TabletSetInfo(int h, const void *ti)
{
	if (!tab_valid(h) || !ti)
		return 0;
	tab_set("pressure_origin", U16(ti, 118));
	return 1;
}

/* Hardware info block: +0 genuine, +24 flags, +48/+52 logical range. */
static int hw_info(int h, void *hw)
{
	if (!tab_valid(h) || !hw)
		return 0;
	U8(hw, 0) = tab_int("genuine", 1) != 0;
	I32(hw, 24) = (int32_t)tab_int("flags", 0);
	I32(hw, 48) = (int32_t)tab_int("range_x", 0);
	I32(hw, 52) = (int32_t)tab_int("range_y", 0);
	return 1;
}

TAB_EXPORT int TabletGetHwInfo(int h, void *hw) { return hw_info(h, hw); }
TAB_EXPORT int TabletGetHwInfoV2(int h, void *hw) { return hw_info(h, hw); }
TAB_EXPORT int TabletGetHwInfoV3(int h, void *hw) { return hw_info(h, hw); }

TAB_EXPORT int TabletGetProtectData(int h, void *pd)
{
	if (!tab_valid(h) || !pd)
		return 0;
	I32(pd, 0) = (int32_t)tab_int("serial", 0);
	return 1;
}

TAB_EXPORT int TabletSetFlags(int h, uint32_t flags)
{
	if (!tab_valid(h))
		return 0;
	tab_set("flags", (long)flags);
	return 1;
}

/* n 20-byte records from rec: each key's rectangle (stacked along the left edge of the range), then its id. */
static void key_records(void *rec, const long *ids, int n)
{
	int32_t w = (int32_t)tab_int("range_x", 0) / 20, hgt = n ? (int32_t)tab_int("range_y", 0) / n : 0;
	int i;
	for (i = 0; i < n; i++, rec = (char *)rec + 20) {
		I32(rec, 0) = 0;
		I32(rec, 4) = i * hgt;
		I32(rec, 8) = w;
		I32(rec, 12) = (i + 1) * hgt;
		U16(rec, 16) = (uint16_t)ids[i];
		U16(rec, 18) = 0;
	}
}

/* Key table: count at +0, records from +4 (pen keys, express keys 289.., sliders 321..); with flag
 * bit 0 also the extra table: count at +3204, records from +3208. */
TAB_EXPORT int TabletGetKeys(int h, void *keys, uint32_t flag)
{
	long ids[KEY_MAX], extra[EXTRA_MAX];
	int nexp, nsl, n, i;
	if (!tab_valid(h) || !keys)
		return 0;
	n = tab_list("pen_keys", ids, KEY_MAX);
	nexp = (int)tab_int("express_keys", 0);
	nsl = (int)tab_int("sliders", 0);
	for (i = 0; i < nexp && n < KEY_MAX; i++)
		ids[n++] = 289 + i;
	for (i = 0; i < nsl && n < KEY_MAX; i++)
		ids[n++] = 321 + i;
	key_records((char *)keys + 4, ids, n);
	I16(keys, 0) = (int16_t)n;
	if (flag & 1) {
		n = tab_list("extra_keys", extra, EXTRA_MAX);
		key_records((char *)keys + 3208, extra, n);
		I16(keys, 3204) = (int16_t)n;
	}
	return 1;
}

TAB_EXPORT int TabletGetName(int h, char *name)
{
	char buf[64];
	if (!tab_valid(h) || !name)
		return 0;
	strcpy(name, tab_str("name", buf, sizeof buf, "Pen Tablet"));
	return (int)strlen(name);
}

/* Stored value number idx ("value<idx>"); with bCreate an absent value is created as 0. */
TAB_EXPORT uint32_t TabletGetValue(int h, int idx, int bCreate)
{
	char key[32];
	if (!tab_valid(h))
		return 0;
	snprintf(key, sizeof key, "value%d", idx);
	if (bCreate && !tab_has(key))
		tab_set(key, 0);
	return (uint32_t)tab_int(key, 0);
}

TAB_EXPORT int TabletCommand(int h, uint32_t type, void *data)
{
	return tab_command(h, type, data, NULL);
}

TAB_EXPORT int TabletCommandEx(int h, uint32_t type, void *data, void *data2)
{
	return tab_command(h, type, data, data2);
}

TAB_EXPORT int TabletGetDeviceCount(void)
{
	return tab_attached() ? (int)tab_int("devices", 1) : 0;
}

TAB_EXPORT int TabletIsPresent(int h)
{
	return tab_valid(h);
}

TAB_EXPORT int TabletGetState(int h, uint32_t *state)
{
	if (!tab_valid(h) || !state)
		return 0;
	*state = (uint32_t)tab_int("state", 0);
	return 1;
}

TAB_EXPORT int TabletSetState(int h, uint32_t state)
{
	if (!tab_valid(h))
		return 0;
	tab_set("state", (long)state);
	return 1;
}

/* Active area, by default the whole range. */
TAB_EXPORT int TabletGetArea(int h, RECT *r)
{
	if (!tab_valid(h) || !r)
		return 0;
	r->left = (int32_t)tab_int("area_left", 0);
	r->top = (int32_t)tab_int("area_top", 0);
	r->right = (int32_t)tab_int("area_right", tab_int("range_x", 0));
	r->bottom = (int32_t)tab_int("area_bottom", tab_int("range_y", 0));
	return 1;
}

TAB_EXPORT int TabletSetArea(int h, RECT r)
{
	if (!tab_valid(h) || r.right <= r.left || r.bottom <= r.top)
		return 0;
	tab_set("area_left", r.left);
	tab_set("area_top", r.top);
	tab_set("area_right", r.right);
	tab_set("area_bottom", r.bottom);
	return 1;
}

TAB_EXPORT uint16_t TabletSysRequest(uint32_t req, void *a, void *b)
{
	return tab_request(req, a, b);
}

TAB_EXPORT void TabletEnableCursor(int on)
{
	tab_set("cursor", on != 0);
}

TAB_EXPORT int TabletGetStatus(void)
{
	return tab_attached() ? (int)tab_int("status", 1) : 0;
}

TAB_EXPORT void TabletSetMode(int mode)
{
	tab_set("mode", mode);
}

/* System requests of the core: get/set pairs of one value, then the three special ones. */
static const struct { uint32_t get, set; const char *key; long def; } pairs[] = {
	{ 257, 258, "touch", 1 }, { 259, 260, "enabled", 1 }, { 261, 262, "primary", 1 },
	{ 265, 266, "autoscroll", 0 }, { 268, 269, "press_menu", 0 }, { 0, 270, "multi_monitor_keys", 0 },
};
#define NPAIRS (sizeof pairs / sizeof pairs[0])

static uint16_t pair_request(uint32_t req, void *a, void *b)
{
	size_t i;
	(void)b;
	for (i = 0; i < NPAIRS; i++) {
		if (req == pairs[i].set) {
			tab_set(pairs[i].key, (long)(intptr_t)a);
			return 1;
		}
		if (req == pairs[i].get)
			return (uint16_t)tab_int(pairs[i].key, pairs[i].def);
	}
	return 0;
}

/* 263: is a the primary device; 264: handle of device index a (0 when out of range);
 * 267: does the driver support the tablet features ("tablet_feature"). */
static uint16_t special_request(uint32_t req, void *a, void *b)
{
	intptr_t x = (intptr_t)a;
	(void)b;
	if (req == 263)
		return x == tab_int("primary", 1);
	if (req == 264)
		return x >= 0 && x < tab_int("devices", 1) ? (uint16_t)(x + 1) : 0;
	return (uint16_t)tab_int("tablet_feature", 1);
}

__attribute__((constructor)) static void register_core(void)
{
	size_t i;
	for (i = 0; i < NPAIRS; i++) {
		if (pairs[i].get)
			tab_add_request(pairs[i].get, pair_request);
		tab_add_request(pairs[i].set, pair_request);
	}
	tab_add_request(263, special_request);
	tab_add_request(264, special_request);
	tab_add_request(267, special_request);
}
