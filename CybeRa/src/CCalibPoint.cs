/*
 * Holds a standard point and a calibrated point as boxed values, and resets them through ResetData
 * when it is constructed.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;

public partial class CCalibPoint
{
	public ValueType m_ptStdPoint;

	public ValueType m_ptCalibPoint;

	public CCalibPoint()
	{
		ResetData();
	}
}
