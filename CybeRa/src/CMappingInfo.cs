/*
 * Holds an image rectangle, a base rectangle and a mapping rectangle, a source type, and four edge
 * ratios. UpdateRatio expresses each edge of the mapping rectangle as a fraction of the base
 * rectangle. ConfigEdgeRatio and GetEdgeRatio store and read those fractions.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Drawing;

public class CMappingInfo
{
	public Rectangle m_rcImageRect;

	public Rectangle m_rcBase;

	public Rectangle m_rcMapping;

	public int m_nSourceType;

	public float fLeft;

	public float fRight;

	public float fTop;

	public float fBot;

	public int m_nMapMonitorTypeEx;

	public CMappingInfo()
	{
		m_nMapMonitorTypeEx = 0;
	}

	public void Init()
	{
		m_nMapMonitorTypeEx = 0;
	}

	public int GetRatioCount()
	{
		return 4;
	}

	public int ConfigSourceType([MarshalAs(UnmanagedType.U1)] bool bGet, int nSourceType)
	{
		if (!bGet)
		{
			m_nSourceType = nSourceType;
		}
		return m_nSourceType;
	}

	/// <summary>
	/// When bGet is false, fVal is stored in the chosen edge before that edge is returned. An enum
	/// value outside the four cases stores nothing and returns 0.
	/// </summary>
	public float ConfigEdgeRatio([MarshalAs(UnmanagedType.U1)] bool bGet, EdgeRatioMapping eEdge, float fVal)
	{
		float result = 0f;
		switch (eEdge)
		{
		case EdgeRatioMapping.EdgeRatio_Left:
			if (!bGet)
			{
				fLeft = fVal;
			}
			result = fLeft;
			break;
		case EdgeRatioMapping.EdgeRatio_Right:
			if (!bGet)
			{
				fRight = fVal;
			}
			result = fRight;
			break;
		case EdgeRatioMapping.EdgeRatio_Top:
			if (!bGet)
			{
				fTop = fVal;
			}
			result = fTop;
			break;
		case EdgeRatioMapping.EdgeRatio_Bot:
			if (!bGet)
			{
				fBot = fVal;
			}
			result = fBot;
			break;
		}
		return result;
	}

	/// <summary>
	/// Each ratio is the mapping edge's offset from the base's left or top, divided by the base
	/// width or height. For example, a base at x=100 with width 200 and a mapping from 150 to 250
	/// gives left 0.25 and right 0.75. A base with zero width or height gives infinite or NaN
	/// ratios instead of an exception.
	/// </summary>
	public void UpdateRatio()
	{
		ConfigEdgeRatio(false, EdgeRatioMapping.EdgeRatio_Left, (m_rcMapping.Left - m_rcBase.Left) / (float)m_rcBase.Width);
		ConfigEdgeRatio(false, EdgeRatioMapping.EdgeRatio_Right, (m_rcMapping.Right - m_rcBase.Left) / (float)m_rcBase.Width);
		ConfigEdgeRatio(false, EdgeRatioMapping.EdgeRatio_Top, (m_rcMapping.Top - m_rcBase.Top) / (float)m_rcBase.Height);
		ConfigEdgeRatio(false, EdgeRatioMapping.EdgeRatio_Bot, (m_rcMapping.Bottom - m_rcBase.Top) / (float)m_rcBase.Height);
	}

	/// <summary>
	/// nIdx is cast straight to EdgeRatioMapping, so it must match that enum's values. Any other
	/// value returns 0.
	/// </summary>
	public float GetEdgeRatio(int nIdx)
	{
		return ConfigEdgeRatio(true, (EdgeRatioMapping)nIdx, 0f);
	}
}
