/* Part of the tablet driver stand-in (libTabletDriver.so): the calibration commands of the device,
 * as the bridge sends them (SetCalibrationObj, PrilaFenEx.SetCalibDataNew).
 * Command 1 with a block (232 bytes): ints enabled, method, hand, screen orientation, layer direction,
 * point count, then points 0..12 as 16-byte records (standard x, y, calibrated x, y). The settings
 * are kept as run-time values calib_* (TabletReset drops them), the records in memory.
 * Command 1 without a block reports the method of the enabled calibration (1 or 2), 0 when none;
 * a description may preset one with calib_enabled / calib_method lines.
 * Command 9 (424 bytes): the number of further points, 0, then points 13..38. */
#include <stdint.h>
#include <string.h>
#include "tablet.h"

#define MAX_POINTS 39

static int32_t points[MAX_POINTS][4];

static int calib_set(int h, uint32_t type, void *data, void *data2)
{
	const int32_t *v = data;
	int n;
	if (!v)
		return tab_int("calib_enabled", 0) ? (int)tab_int("calib_method", 0) : 0;
	tab_set("calib_enabled", v[0]);
	tab_set("calib_method", v[1]);
	tab_set("calib_hand", v[2]);
	tab_set("calib_orientation", v[3]);
	tab_set("calib_layer_direction", v[4]);
	tab_set("calib_points", v[5]);
	n = v[5] < 0 ? 0 : v[5] > 13 ? 13 : v[5];
	memcpy(points, v + 6, (size_t)n * sizeof points[0]);
	return 1;
}

static int calib_more(int h, uint32_t type, void *data, void *data2)
{
	const int32_t *v = data;
	int n;
	if (!v)
		return 0;
	n = v[0] < 0 ? 0 : v[0] > MAX_POINTS - 13 ? MAX_POINTS - 13 : v[0];
	memcpy(points[13], v + 2, (size_t)n * sizeof points[0]);
	return 1;
}

__attribute__((constructor)) static void reg(void)
{
	tab_add_command(1, calib_set);
	tab_add_command(9, calib_more);
}
