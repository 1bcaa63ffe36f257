/*
 * Tests the formula engine's results for date, math, statistical, financial and text functions.
 * Each check writes a formula into a cell and reads the cell's value right away. Other checks
 * cover inputs at the edges of a function's range, where the expected result is a specific error
 * value. The remaining checks cover two things: date results are stored as plain serial numbers in
 * both file formats, and in manual mode a cell keeps its value until Recalculate.
 */
using System;
using System.IO;
using Infragistics.Documents.Excel;
using Xunit;

namespace Infragistics.Documents.Excel.Tests
{
	/// <summary>
	/// Worksheet functions and formula results, calculated as cells read them and kept through
	/// saved files.
	/// </summary>
	public class FunctionTests
	{
		/// <summary>
		/// Reading Value right after ApplyFormula gives the calculated result; under manual mode a
		/// newly applied formula still gets a value.
		/// </summary>
		private static object Calculate(Worksheet sheet, string cell, string formula)
		{
			sheet.GetCell(cell).ApplyFormula(formula);
			return sheet.GetCell(cell).Value;
		}

		[Fact]
		public void DateFunctionsAndModOfNegativesCalculateAndDateResultsSaveAsNumbers()
		{
			Worksheet sheet = new Workbook(WorkbookFormat.Excel2007).Worksheets.Add("S");
			sheet.GetCell("A1").Value = new DateTime(2019, 1, 1);
			sheet.GetCell("A2").Value = new DateTime(2019, 5, 6);

			// DATEVALUE must accept both dash-separated and slash-separated text and return a
			// DateTime, not a serial number.
			Assert.Equal(new DateTime(2019, 5, 6), Calculate(sheet, "B1", "=DATEVALUE(\"2019-05-06\")"));
			Assert.Equal(new DateTime(2019, 5, 6), Calculate(sheet, "B2", "=DATEVALUE(\"5/6/2019\")"));
			Assert.Equal(10.0, Calculate(sheet, "B3", "=DAYS(\"2019-05-16\",\"2019-05-06\")"));
			// With the default 30/360 basis, four whole months and five days give 4 * 30 + 5 = 125
			// days of 360. Serial numbers and date cells must agree, to 12 places.
			Assert.Equal(125.0 / 360, (double)Calculate(sheet, "B4", "=YEARFRAC(43466,43591)"), 12);
			Assert.Equal(125.0 / 360, (double)Calculate(sheet, "B5", "=YEARFRAC(A1,A2)"), 12);
			// The result takes the divisor's sign: -7 - 3 * floor(-7/3) = -7 + 9 = 2, and 7 - (-3)
			// * floor(7/-3) = 7 - 9 = -2.
			Assert.Equal(2.0, Calculate(sheet, "B6", "=MOD(-7,3)"));
			Assert.Equal(-2.0, Calculate(sheet, "B7", "=MOD(7,-3)"));

			foreach (WorkbookFormat format in new[] { WorkbookFormat.Excel2007, WorkbookFormat.Excel97To2003 })
			{
				Workbook workbook = new Workbook(format);
				// The value is a DateTime in memory, but after the round trip it is the double
				// 43591, in both formats.
				workbook.Worksheets.Add("S").GetCell("A1").ApplyFormula("=DATE(2019,5,6)");
				MemoryStream stream = new MemoryStream();
				workbook.Save(stream);
				// The stream must be rewound before Load, or the reader starts at the end of the
				// saved bytes.
				stream.Position = 0;

				Assert.Equal(43591.0, Workbook.Load(stream).Worksheets[0].GetCell("A1").Value);
			}
		}

		[Fact]
		public void NewerFunctionsAndRangeArgumentsCalculateAndValuesAreDoubles()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			Worksheet sheet = workbook.Worksheets.Add("S");
			double[] values = { 2, 4, 4, 10, 0 };
			double[] flows = { -1000, 300, 400, 500, 200 };
			for (int i = 0; i < 5; i++)
			{
				sheet.Rows[i].SetCellValue(0, values[i]);
				sheet.Rows[i].SetCellValue(2, flows[i]);
			}

			// The mean of 2, 4, 4 and 10 is 5. The squared deviations 9 + 1 + 1 + 25 = 36 are
			// divided by n - 1 = 3, which gives 12, so the result is sqrt(12).
			Assert.Equal(Math.Sqrt(12), (double)Calculate(sheet, "D1", "=STDEV.S(A1:A4)"), 12);
			Assert.Equal(0.153221, (double)Calculate(sheet, "D2", "=IRR(C1:C5)"), 6);
			// The two months between the dates give 31 + 29 = 60 days.
			Assert.Equal(60.0, Calculate(sheet, "D3", "=DAYS(DATE(2024,3,1),DATE(2024,1,1))"));
			// With x = 2, n = 1, m = 2 and coefficients 2, 4, 4: 2*2^1 + 4*2^3 + 4*2^5 = 4 + 32 +
			// 128 = 164.
			Assert.Equal(164.0, Calculate(sheet, "D4", "=SERIESSUM(2,1,2,A1:A3)"));
			Assert.Equal(1.0, Calculate(sheet, "D5", "=FIND(\"\",\"abc\")"));
			Assert.Equal(3.0, Calculate(sheet, "D6", "=COUNT(A1:A3)"));
			Assert.Equal("A", Calculate(sheet, "D7", "=CHAR(65)"));

			// In manual mode a formula keeps its value until the workbook is recalculated.
			workbook.CalculationMode = CalculationMode.Manual;
			// (2 + 4) * 2 = 12 when applied; after A1 becomes 5 the cell still reads 12 until
			// Recalculate gives (5 + 4) * 2 = 18.
			Assert.Equal(12.0, Calculate(sheet, "E1", "=SUM(A1:A2)*2"));
			sheet.GetCell("A1").Value = 5.0;
			Assert.Equal(12.0, sheet.GetCell("E1").Value);
			workbook.Recalculate();
			Assert.Equal(18.0, sheet.GetCell("E1").Value);
		}

		[Fact]
		public void FunctionsGiveSpreadsheetResultsAtTheEdgesOfTheirInput()
		{
			Worksheet sheet = new Workbook(WorkbookFormat.Excel2007).Worksheets.Add("S");
			sheet.GetCell("A1").Value = 1.0;

			// Day 0 rolls back to the last day of the month before, and month 0 rolls back to the
			// last month of the year before.
			Assert.Equal(new DateTime(2024, 2, 29), Calculate(sheet, "B1", "=DATE(2024,3,0)"));
			Assert.Equal(new DateTime(2023, 12, 1), Calculate(sheet, "B2", "=DATE(2024,0,1)"));
			// An error inside the array makes MEDIAN return that error, and adding 1 passes it on
			// unchanged.
			Assert.Same(ErrorValue.ArgumentOrFunctionNotAvailable, Calculate(sheet, "B3", "=1+MEDIAN({1,#N/A,3})"));
			// An area number of 0 is out of range for INDEX, so the result is the
			// wrong-operand-type error rather than a cell.
			Assert.Same(ErrorValue.WrongOperandType, Calculate(sheet, "B4", "=INDEX(A1:A2,1,1,0)"));
			Assert.Equal(60.0, Calculate(sheet, "B5", "=PERMUT(5,3)"));
			// The month has 23 weekdays; the given holiday falls on a weekend, so nothing is taken
			// off.
			Assert.Equal(23.0, Calculate(sheet, "B6", "=NETWORKDAYS(DATE(2024,1,1),DATE(2024,1,31),DATE(2024,1,6))"));
			// With a rate of 0, the payment is -(pv + fv) / nper = -(100 + 50) / 10 = -15.
			Assert.Equal(-15.0, Calculate(sheet, "B7", "=PMT(0,10,100,50)"));
			// The result is beyond int's range, so INT must work in double.
			Assert.Equal(3000000000.0, Calculate(sheet, "B8", "=INT(3000000000.5)"));
			// The log of a negative number gives the number error, not an exception.
			Assert.Same(ErrorValue.ValueRangeOverflow, Calculate(sheet, "B9", "=LN(-1)"));
		}
	}
}
