namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// Chart (c:) simple types; member names are the schema's literals (values are read and written by name).

	internal enum ST_BuiltInUnit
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
	}

	internal enum ST_DLblPos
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
