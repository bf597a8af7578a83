using System.Drawing;

public partial class CCalibPoint
{
	/// <summary>
	/// Sets both points back to a boxed empty Point (0,0).
	/// </summary>
	public void ResetData()
	{
		m_ptStdPoint = new Point();
		m_ptCalibPoint = new Point();
	}
}
