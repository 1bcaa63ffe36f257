namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	// Chart extension (cx:) simple types; member names are the schema's literals (values are read and written by name).

	internal enum ST_AxisUnit
	{
		hundreds,
		thousands,
		tenThousands,
		hundredThousands,
		millions,
		tenMillions,
		hundredMillions,
		billions,
		trillions,
		percentage,
	}

	internal enum ST_DataLabelPos
	{
		bestFit,
		b,
		ctr,
		inBase,
		inEnd,
		l,
		outEnd,
		r,
		t,
	}
}
