/*
 * Keeps a list of calibration points together with settings for hand, screen orientation,
 * calibration method, point count and layer direction. The constructor and InitData size the list
 * to a requested count, filled with new default points. The index helpers check every read and
 * write by position. Copy rebuilds this object from another one and gives each slot its own point
 * object.
 */
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public class CCalibData
{
	public List<CCalibPoint> m_lstPoint;

	public bool m_bInited;

	public bool m_bEnabled;

	public int m_nHand;

	public int m_nScreenOrientation;

	public int m_nCalibMethod;

	public int m_nCalibPoint;

	public int m_nLayerDirection;

	/// <summary>
	/// Returns the live list rather than a copy, so any change made through it shows up in this
	/// object.
	/// </summary>
	protected List<CCalibPoint> GetCurList()
	{
		return m_lstPoint;
	}

	public CCalibData()
	{
		m_nCalibMethod = 0;
		m_lstPoint = null;
		InitData(4);
	}

	/// <summary>
	/// A count of exactly 4 selects method 1, and any other count, including 0, selects method 2.
	/// For example, InitData(9) gives method 2 and nine default points. The list is replaced, so
	/// points held from before are dropped.
	/// </summary>
	public void InitData(int nPointCount)
	{
		if (nPointCount != 4)
		{
			m_nCalibMethod = 2;
		}
		else
		{
			m_nCalibMethod = 1;
		}
		m_bEnabled = false;
		m_lstPoint = new List<CCalibPoint>();
		m_nHand = 0;
		m_nScreenOrientation = 0;
		for (int i = 0; i < nPointCount; i++)
		{
			m_lstPoint.Add(new CCalibPoint());
		}
		m_nCalibPoint = nPointCount;
		m_nLayerDirection = 1;
	}

	public int GetPointCount()
	{
		return m_lstPoint.Count;
	}

	/// <summary>
	/// With 4 points the valid indexes are 0 to 3, and negative indexes are rejected.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsValidIndex(int nIdx)
	{
		int num = m_lstPoint.Count;
		if (nIdx >= 0 && nIdx < num)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Keeps the current point count but swaps each point for a new default one.
	/// RemoveAllPointData, by contrast, leaves the list empty.
	/// </summary>
	public void ClearAllPointData()
	{
		int count = m_lstPoint.Count;
		m_lstPoint.Clear();
		for (int i = 0; i < count; i++)
		{
			m_lstPoint.Add(new CCalibPoint());
		}
	}

	public void RemoveAllPointData()
	{
		m_lstPoint.Clear();
	}

	public CCalibPoint GetPointByIndex(int nIdx)
	{
		if (!IsValidIndex(nIdx))
		{
			return null;
		}
		return m_lstPoint[nIdx];
	}

	/// <summary>
	/// Stores the given object itself rather than a copy. A bad index or a null point leaves the
	/// list unchanged and returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool SetPointByIndex(int nIdx, CCalibPoint ptCur)
	{
		if (!IsValidIndex(nIdx))
		{
			return false;
		}
		if (ptCur == null)
		{
			return false;
		}
		m_lstPoint[nIdx] = ptCur;
		return true;
	}

	/// <summary>
	/// The new list is sized from the source's m_nCalibPoint, not from its list count. If the
	/// source holds fewer points than that, GetPointByIndex returns null, SetPointByIndex refuses
	/// it, and that slot keeps a default point.
	/// </summary>
	public void Copy(CCalibData objSource)
	{
		ClearAllPointData();
		m_bInited = objSource.m_bInited;
		m_bEnabled = objSource.m_bEnabled;
		m_nHand = objSource.m_nHand;
		m_nScreenOrientation = objSource.m_nScreenOrientation;
		m_nCalibMethod = objSource.m_nCalibMethod;
		m_nCalibPoint = objSource.m_nCalibPoint;
		m_nLayerDirection = objSource.m_nLayerDirection;
		m_lstPoint = new List<CCalibPoint>();
		for (int i = 0; i < objSource.m_nCalibPoint; i++)
		{
			m_lstPoint.Add(new CCalibPoint());
		}
		for (int i = 0; i < objSource.m_nCalibPoint; i++)
		{
			CCalibPoint pointByIndex = objSource.GetPointByIndex(i);
			// Each point is stored as a copy, so an edit through either object stays in that
			// object.
			if (pointByIndex != null)
			{
				pointByIndex = new CCalibPoint { m_ptStdPoint = pointByIndex.m_ptStdPoint, m_ptCalibPoint = pointByIndex.m_ptCalibPoint };
			}
			SetPointByIndex(i, pointByIndex);
		}
	}
}
