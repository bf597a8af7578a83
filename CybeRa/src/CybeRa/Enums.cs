namespace CybeRa
{
	/// <summary>
	/// Device property numbers (CDevDataObj slots 0..39) of the mapping data. Each ratio block runs from its
	/// LEFT entry to its TOP entry over the four edges.
	/// </summary>
	internal enum CMAPPING_INFO_INDEX
	{
		CMAPPING_INFO_INDEX_MAPPING_RATIO_LEFT = 31,
		CMAPPING_INFO_INDEX_MAPPING_RATIO_TOP = 34,
		CMAPPING_INFO_INDEX_MAPPING_RATIO_EX_LEFT = 35,
		CMAPPING_INFO_INDEX_MAPPING_RATIO_EX_TOP = 38,
		CMAPPING_INFO_INDEX_MAPPING_MONITOR_TYPE_EX = 39
	}

	internal enum WIN8THW_PEN_BTN_COUNT
	{
		PEN_BTN_COUNT = 2
	}

	internal enum PenEraserMode
	{
		PEN_ERASER_MODE_ERASER = 1,
		PEN_ERASER_MODE_COUNT
	}

	internal enum WIN8THW_FIRM_TYPE
	{
		WIN8TSW_FIRM_TYPE_KB_MOUSE_AND_SERIAL = 2
	}
}
