/*
 * Helper routines for the chart-ex reader that turn parsed XML values and schema objects into
 * workbook chart settings. GetUint and GetString read the current element text from the part
 * manager's reader. The binning and box-and-whisker converters map optional schema nodes to
 * settings objects: they fill defaults for absent child nodes and return null when the node itself
 * is absent. PopulateNamedReferenceTable rebuilds a caller's name lookup from the load manager's
 * defined names.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Charts;

internal partial class ChartExDeserializer
{
	private static uint GetUint(XmlPartManagerBase partManager, bool assert = true)
	{
		string elementStr = partManager.XmlReadManager.CurrentElementValue;
		uint val;
		// NumberStyles.None accepts only plain digits, so a sign, surrounding whitespace or a
		// thousands separator fails the parse; on failure TryParse sets val to zero, which is then
		// returned.
		if (!uint.TryParse(elementStr, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out val))
		{
		}
		return val;
	}
	private static string GetString(XmlPartManagerBase partManager)
	{
		return partManager.XmlReadManager.CurrentElementValue;
	}

	private static void PopulateNamedReferenceTable(WorkbookLoadManagerExcel2007 loadManager, Dictionary<string, NamedReference> table)
	{
		// Clearing first means that afterwards the table holds only the load manager's names, with
		// no entries left from an earlier call.
		table.Clear();

		// add the table from the loadmanager to the caller's table
		foreach (WorkbookLoadManagerExcel2007.NamedReferenceInfo info in loadManager.NamedReferenceInfos)
		{
			// Some workbooks, when repaired by MS 2007, have
			// multiple copies of the same defined name (that really points to the same
			// thing - like a built-in print_titles name multiple times), so we have to
			// gracefully handle it, picking just the first one of any duplicates.
			NamedReference storeInfo = null;

			if (!table.TryGetValue(info.Reference.Name, out storeInfo))
				table.Add(info.Reference.Name, info.Reference);
		}
	}


 
 public static bool UsesLineFill(ChartType chartType)
 {
		// Only Pareto reports a line fill; every other chart type returns false.
		if (chartType == ChartType.Pareto)
		{
			return true;
		}
		return false;
 }
	public static CategoryAxisBinning ToCategoryAxisBinning(CT_Binning binning)
	{
		if (binning == null)
		{
			return null;
		}
		double? binSize = null;
		int? numberOfBins = null;
		bool hasOverFlow = false;
		double? overFlow = null;
		bool hasUnderFlow = false;
		double? underFlow = null;
		IntervalClosedSide closedSide = IntervalClosedSide.Right;
		// Bin size and bin count are each read only when their element exists, so either can stay
		// null and the settings object receives that null.
		if (binning.BinSize != null)
		{
			binSize = binning.BinSize.Val;
		}
		if (binning.BinCount != null)
		{
			numberOfBins = (int)binning.BinCount.Val;
		}
		// An overflow node without a value still sets hasOverFlow while overFlow stays null, so
		// the presence of the node and its value are kept apart; underflow follows the same rule.
		if (binning.Overflow != null)
		{
			hasOverFlow = true;
			if (binning.Overflow.Value != null)
			{
				overFlow = binning.Overflow.Value.Value;
			}
		}
		if (binning.Underflow != null)
		{
			hasUnderFlow = true;
			if (binning.Underflow.Value != null)
			{
				underFlow = binning.Underflow.Value.Value;
			}
		}
		// The closed side stays Right unless the element is present with value l; a missing
		// element or any other value keeps Right.
		if (binning.IntervalClosed != null)
		{
			if (binning.IntervalClosed.Value == ST_IntervalClosedSide.l)
			{
				closedSide = IntervalClosedSide.Left;
			}
		}
		return new CategoryAxisBinning(binSize, numberOfBins, hasOverFlow, overFlow, hasUnderFlow, underFlow, closedSide);
	}
	public static BoxAndWhiskerSettings ToBoxAndWhiskerSettings(CT_SeriesLayoutProperties layoutPr)
	{
		if (layoutPr == null)
		{
			return null;
		}
		// These defaults apply when the visibility flags are absent: outliers and the mean marker
		// are shown, while nonoutliers and the mean line are hidden.
		bool nonoutliers = false;
		bool outliers = true;
		bool meanMarker = true;
		bool meanLine = false;
		QuartileCalculation quartileMethod = QuartileCalculation.InclusiveMedian;
		if (layoutPr.Visibility != null)
		{
			if (layoutPr.Visibility.Nonoutliers != null)
			{
				nonoutliers = layoutPr.Visibility.Nonoutliers.Value;
			}
			if (layoutPr.Visibility.Outliers != null)
			{
				outliers = layoutPr.Visibility.Outliers.Value;
			}
			if (layoutPr.Visibility.MeanMarker != null)
			{
				meanMarker = layoutPr.Visibility.MeanMarker.Value;
			}
			if (layoutPr.Visibility.MeanLine != null)
			{
				meanLine = layoutPr.Visibility.MeanLine.Value;
			}
		}

		if (layoutPr.Statistics != null)
		{
			if (layoutPr.Statistics.QuartileMethod != null)
			{
				// Any quartile method other than exclusive maps to InclusiveMedian, which is also
				// the value used when no method is given.
				quartileMethod = layoutPr.Statistics.QuartileMethod.Value == ST_QuartileMethod.exclusive ? QuartileCalculation.ExclusiveMedian : QuartileCalculation.InclusiveMedian;
			}
		}

		return new BoxAndWhiskerSettings(nonoutliers, outliers, meanMarker, meanLine, quartileMethod);
	}
	public static void GetTreemapDataPointValues(Series igSeries)
	{
		if (igSeries.XValues != null)
		{
			GetXValuesResult result = igSeries.XValues.GetXValues();
			object[] values = igSeries.XValues.GetValues();
			foreach (XValue val in result.Values)
			{
			}
		}
	}
}
