/* Stand-in for user32.dll's EnumDisplayMonitors, GetMonitorInfoW and EnumDisplayDevicesW as the
 * bridge lists screens, and its rectangle helpers CopyRect, SetRect and OffsetRect: `monitors` screens (default 1) of screen_width x screen_height (default
 * 1920x1080) side by side, the first primary, read from the device description (device.c).
 * Monitor handles are 1..monitors; display devices \\.\DISPLAY1.. are attached to the desktop. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include "tablet.h"

typedef int (*MONITORENUMPROC)(void *hmon, void *hdc, RECT *rc, intptr_t data);

static int count(void) { return (int)tab_int("monitors", 1); }

static void monitor_rect(int i, RECT *r)
{
	int32_t w = (int32_t)tab_int("screen_width", 1920);
	r->left = i * w;
	r->top = 0;
	r->right = (i + 1) * w;
	r->bottom = (int32_t)tab_int("screen_height", 1080);
}

static void wput(uint16_t *dst, size_t n, const char *src)
{
	size_t i;
	for (i = 0; i + 1 < n && src[i]; i++)
		dst[i] = (uint8_t)src[i];
	dst[i] = 0;
}

TAB_EXPORT int EnumDisplayMonitors(void *hdc, const RECT *clip, MONITORENUMPROC proc, intptr_t data)
{
	RECT r;
	int i, n = count();
	(void)clip;
	for (i = 0; i < n; i++) {
		monitor_rect(i, &r);
		if (!proc((void *)(intptr_t)(i + 1), hdc, &r, data))
			break;
	}
	return 1;
}

/* MONITORINFO(EXW): cbSize, rcMonitor at +4, rcWork at +20, dwFlags at +36 (1 = primary), and with
 * cbSize 104 the device name at +40. */
TAB_EXPORT int GetMonitorInfoW(void *hmon, void *mi)
{
	int i = (int)(intptr_t)hmon - 1;
	uint32_t cb;
	char name[32];
	if (i < 0 || i >= count() || !mi || (cb = *(uint32_t *)mi) < 40)
		return 0;
	monitor_rect(i, (RECT *)((char *)mi + 4));
	*(RECT *)((char *)mi + 20) = *(RECT *)((char *)mi + 4);
	*(uint32_t *)((char *)mi + 36) = i == 0;
	if (cb >= 104) {
		snprintf(name, sizeof name, "\\\\.\\DISPLAY%d", i + 1);
		wput((uint16_t *)((char *)mi + 40), 32, name);
	}
	return 1;
}

/* DISPLAY_DEVICEW (840 bytes): DeviceName +4, DeviceString +68, StateFlags +324 (1 attached to the
 * desktop, 4 primary), DeviceID +328, DeviceKey +584. Only the adapter level (lpDevice NULL). */
TAB_EXPORT int EnumDisplayDevicesW(const uint16_t *device, uint32_t i, void *dd, uint32_t flags)
{
	char name[32];
	(void)flags;
	if (device || !dd || (int)i >= count() || *(uint32_t *)dd < 840)
		return 0;
	memset((char *)dd + 4, 0, 836);
	snprintf(name, sizeof name, "\\\\.\\DISPLAY%u", i + 1);
	wput((uint16_t *)((char *)dd + 4), 32, name);
	wput((uint16_t *)((char *)dd + 68), 128, "Stand-in display adapter");
	*(uint32_t *)((char *)dd + 324) = 1 | (i == 0 ? 4 : 0);
	wput((uint16_t *)((char *)dd + 328), 128, "PCI\\VEN_0000&DEV_0000");
	return 1;
}

TAB_EXPORT int CopyRect(RECT *dst, const RECT *src)
{
	if (!dst || !src)
		return 0;
	*dst = *src;
	return 1;
}

TAB_EXPORT int SetRect(RECT *r, int32_t left, int32_t top, int32_t right, int32_t bottom)
{
	if (!r)
		return 0;
	r->left = left;
	r->top = top;
	r->right = right;
	r->bottom = bottom;
	return 1;
}

TAB_EXPORT int OffsetRect(RECT *r, int32_t dx, int32_t dy)
{
	if (!r)
		return 0;
	r->left += dx;
	r->right += dx;
	r->top += dy;
	r->bottom += dy;
	return 1;
}
