/* Stand-in for user32.dll's SetDisplayConfig as the display settings window calls it: null
 * path and mode arrays, SDC_APPLY with one SDC_TOPOLOGY_* flag. It reports the topology asked
 * for (report.h) and returns ERROR_SUCCESS, or ERROR_INVALID_PARAMETER for any other call. */
#include <stdint.h>
#include "report.h"

#define SDC_APPLY 0x80u
#define ERROR_INVALID_PARAMETER 87

int64_t SetDisplayConfig(uint32_t npaths, void *paths, uint32_t nmodes, void *modes, uint32_t flags)
{
	static const char *names[] = { "", "internal", "clone", "", "extend", "", "", "", "external" };
	uint32_t topology = flags & 0x0Fu;
	if (npaths || paths || nmodes || modes || !(flags & SDC_APPLY) || (flags & ~(SDC_APPLY | 0x0Fu))
		|| !topology || (topology & (topology - 1))) {
		report("user32: SetDisplayConfig flags 0x%X refused", flags);
		return ERROR_INVALID_PARAMETER;
	}
	report("user32: SetDisplayConfig topology %s", names[topology]);
	return 0;
}
