namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// How the printed worksheet is scaled.
	/// </summary>
	public enum ScalingType
	{
		UseScalingFactor = 0,
		FitToPages = 1,
	}
}
