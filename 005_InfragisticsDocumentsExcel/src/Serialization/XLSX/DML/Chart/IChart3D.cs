namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>Marks the chart group elements of 3-D chart types (area3DChart, bar3DChart, line3DChart, pie3DChart, surface3DChart).</summary>
	internal interface IChart3D
	{
	}
}
