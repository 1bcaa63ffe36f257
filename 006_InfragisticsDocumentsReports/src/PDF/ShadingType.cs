namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// The ShadingType numbers of PDF shading dictionaries.
	/// </summary>
	internal enum ShadingType
	{
		Function = 1,
		Axial = 2,
		Radial = 3
	}
}
